/*
 * Scrolls a sprite left by mMoveSpeed world units each rendered frame, after loading it by
 * resource name at start. The static mIsUpdate pauses all instances at once.
 */
using UnityEngine;

public class CloudMoveHandler : MonoBehaviour
{
    public static bool mIsUpdate=true;
    public float mMoveSpeed;
    public Vector3 mObjectPos;
    public string mResourceName;
    // Use this for initialization
    void Start()
    {
        mObjectPos = gameObject.transform.position;
        gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load(mResourceName, typeof(Sprite)) as Sprite;
    }

    // Update is called once per frame
    void Update()
    {
        if (!mIsUpdate)
            return;

        mObjectPos.x -= mMoveSpeed;
        gameObject.transform.position = mObjectPos;
    }
}
