// Stand-in for 2D Toolkit (tk2d): sprites, clipped sprites, text meshes, UI buttons and the UI
// camera, with no drawing. A sprite only keeps its name, scale, colour and collection; a button
// (tk2dUIItem) sends its method to its target object when tapped.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour { }

public class tk2dSprite : MonoBehaviour
{
    public string spriteName;
    public Vector3 scale = Vector3.one;
    public Color color = Color.white;
    public tk2dSpriteCollectionData Collection;

    public void SetSprite(string name) { spriteName = name; }
}

public class tk2dClippedSprite : tk2dSprite
{
    public Rect ClipRect = new Rect(0f, 0f, 1f, 1f);
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = string.Empty;
}

public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName;

    /// <summary>A tap on the button: its method gets the item when it takes an argument.</summary>
    public void SimulateClick()
    {
        if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnClickMethodName))
            sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this);
    }
}

public class tk2dUICamera : MonoBehaviour
{
    public int raycastLayerMask = -1;

    public void AssignRaycastLayerMask(int mask) { raycastLayerMask = mask; }

    /// <summary>Whether a tap on an object of this layer reaches its tk2dUIItem.</summary>
    public bool Reaches(int layer) { return (raycastLayerMask & (1 << layer)) != 0; }
}
