/*
 * Swaps every child of this object for a copy of newObject: setting execute, even in the editor,
 * makes Update run Replace once. Replace builds the copies in a holder, moves them here in order
 * and destroys the originals.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ReplaceEntityWithOther : MonoBehaviour
{
    public GameObject newObject;

    public bool execute = false;

    void Update()
    {
        if (execute)
        {
            Replace();
            // Clearing the flag makes each tick one run rather than one per frame.
            execute = false;
        }
    }

    public void Replace()
    {
        if (transform.childCount == 0)
            return;

        // Copies wait in this holder so none join this transform while the first loop still
        // indexes its original children.
        GameObject holder = new GameObject();

        Transform parent = transform.GetChild(0).transform.parent;

        GameObject[] remove = new GameObject[transform.childCount];

        int startChildCount = transform.childCount;

        for(int i = 0; i < startChildCount; i++)
        {
            GameObject obj = GameObjectUtils.Instantiate(newObject, false, transform.GetChild(i));
            obj.transform.localScale = Vector3.one;
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.parent = holder.transform;

            remove[i] = transform.GetChild(i).gameObject;
        }

        int newChildCount = holder.transform.childCount;

        for (int i = 0; i < newChildCount; i++)
        {
            // Index 0 every pass, since each move shortens the holder's list; three children give
            // three passes and three copies.
            holder.transform.GetChild(0).parent = parent;

            DestroyImmediate(remove[i].gameObject);   
        }

        Debug.Log("Original number = "+startChildCount+" post number = "+parent.childCount);

        DestroyImmediate(holder);

    }
}
