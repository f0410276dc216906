using UnityEngine;

public class BlockOrientation
{
    public enum Orientation
    {
        Horizontal,
        Vertical
    }
}
