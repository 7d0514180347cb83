/*
 * Copies another GUIText's text onto this object's GUIText every frame.
 */
using UnityEngine;

public class TextCopy : MonoBehaviour
{

    public GUIText parentText;

    void Update()
    {
        gameObject.GetComponent<GUIText>().text = parentText.text;
    }
}
