/*
 * Adds no behaviour: its Start and Update methods are both empty.
 */
using System;
using UnityEngine;

[Serializable]
public class WagonConnect : MonoBehaviour
{
    #region Methods

    public void Start()
    {
    }

    public void Update()
    {
    }
    #endregion Methods
}
