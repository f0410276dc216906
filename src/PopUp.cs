/*
 * While enabled, moves TransBG to the origin and disables the BoxCollider2D components found in
 * the scene. On disable it moves TransBG to (500, 500) and enables the colliders it finds.
 */
using UnityEngine;

public class PopUp : MonoBehaviour
{
    public GameObject TransBG;

    private void OnEnable()
    {
        //Background 끄기
        TransBG.transform.position = new Vector3(0f, 0f, 0f);
        // FindObjectsOfType returns only colliders on active objects, so colliders on inactive
        // objects are left as they are.
        BoxCollider2D[] Photo = GameObject.FindObjectsOfType<BoxCollider2D>();
        foreach (BoxCollider2D mySprite in Photo)
        {
            mySprite.enabled = false;
        }
    }

    private void OnDisable()
    {
        //Background 켜기
        TransBG.transform.position = new Vector3(500f, 500f, 0f);
        BoxCollider2D[] Photo = GameObject.FindObjectsOfType<BoxCollider2D>();
        foreach (BoxCollider2D mySprite in Photo)
        {
            mySprite.enabled = true;
        }
    }

    void Update()
    {
    }
}
