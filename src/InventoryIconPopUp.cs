/*
 * Grows the popup by 0.7 per second while moving it up 0.2 per second. After its scale passes 1.2
 * it shrinks by 0.8 per second and sinks until it is below 0.6, then destroys itself; from 1.2
 * that takes about 0.75 s. SetText fills in the text and resizes the background box.
 */
using UnityEngine;

[System.Serializable]
public class InventoryIconPopUp : MonoBehaviour
{
    public float scaling;
    public float dir;
    public Transform textBox;

    public InventoryIconPopUp()
    {
        scaling = 0.7f;
        dir = 0.2f;
    }

    public virtual void Update()
    {            
        transform.localScale = transform.localScale + new Vector3(scaling, scaling, scaling) * Time.deltaTime;
        Vector3 popUpPos = transform.localPosition;
        popUpPos.y += dir * Time.deltaTime;
        transform.localPosition = popUpPos;
        if (transform.localScale.x > 1.2f)
        {
            scaling = -0.8f;
            dir = -0.3f;
        }
        if (transform.localScale.x < 0.6f)
            Object.Destroy(gameObject);
    }

    public virtual void SetText(string popUpText)
    {
        TextMesh myText = (TextMesh)GetComponentInChildren(typeof(TextMesh));
        myText.text = popUpText;

        Vector3 mySize = GameMain.GetTextSize(myText.renderer);

        // The box width is the text's z extent plus 0.05. The height is divided by the box's
        // current z scale before 0.14 is added.
        textBox.localScale = new Vector3(mySize.z + 0.05f, 0, mySize.y * (1/ textBox.localScale.z) + 0.14f);
    }
}
