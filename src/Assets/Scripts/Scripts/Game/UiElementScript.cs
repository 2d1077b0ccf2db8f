using UnityEngine;

public class UiElementScript : MonoBehaviour
{
    public GameObject newObject;
    public int siblingIndexi;

    void Awake()
    {
        //Elements are clones of one template, so the index is computed
        siblingIndexi = transform.GetSiblingIndex();
    }
}
