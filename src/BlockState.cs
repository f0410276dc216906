/*
 * Collects the Animation components under this object once in Awake, and Play restarts all of them
 * together.
 */
using UnityEngine;

public class BlockState : MonoBehaviour
{
    Animation[] animList = null;

    // 상태애니메이션 스크립트
    public void Play()
    {
        // The list is only null before Awake has run, so an early Play call does nothing.
        if (animList == null)
        {
            return;
        }

        for (int i = 0; i < animList.Length; i++)
        {
            animList[i].Play();
        }
    }

    // Unity Methods
    void Awake()
    {
        animList = this.GetComponentsInChildren<Animation>();
    }
}
