/*
 * Serializable record holding a Transform with a price, title and description.
 */
using System;
using UnityEngine;

[Serializable]
public class productobject
{
    public Transform productItem;
    public int productPrice;
    public string productTitle;
    public string productDescription;
}
