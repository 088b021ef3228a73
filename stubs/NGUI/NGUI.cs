// Stand-ins for NGUI's widgets and helpers, with what the scripts and the host use of them: label
// text, sprite names, buttons that run their onClick list, grids that lay out their children, drag
// and drop items, and AddChild.
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
}

/// <summary>
/// Runs its onClick list when it gets NGUI's OnClick message, as the current button meanwhile.
/// </summary>
public class UIButton : MonoBehaviour
{
    #region Static Fields

    public static UIButton current;

    #endregion

    #region Fields

    public List<EventDelegate> onClick = new List<EventDelegate>();

    #endregion

    #region Methods

    private void OnClick()
    {
        current = this;
        try
        {
            foreach (EventDelegate eventDelegate in this.onClick.ToList())
            {
                eventDelegate.Execute();
            }
        }
        finally
        {
            current = null;
        }
    }

    #endregion
}

/// <summary>
/// A parameterless method of a behaviour, kept as the behaviour and the method's name, so that a
/// copy of a hierarchy calls the copied behaviour.
/// </summary>
[Serializable]
public class EventDelegate
{
    #region Fields

    public string methodName;

    public MonoBehaviour target;

    #endregion

    #region Constructors and Destructors

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        this.target = (MonoBehaviour)call.Target;
        this.methodName = call.Method.Name;
    }

    #endregion

    #region Delegates

    public delegate void Callback();

    #endregion

    #region Public Methods and Operators

    public void Execute()
    {
        this.target.Receive(this.methodName, null);
    }

    #endregion
}

/// <summary>
/// Lays its active children out in cells, row by row.
/// </summary>
public class UIGrid : MonoBehaviour
{
    #region Fields

    public float cellHeight = 200;

    public float cellWidth = 200;

    public int maxPerLine;

    #endregion

    #region Public Methods and Operators

    public void Reposition()
    {
        int index = 0;
        foreach (Transform child in this.transform)
        {
            if (child.gameObject.activeSelf)
            {
                int column = this.maxPerLine > 0 ? index % this.maxPerLine : index;
                int row = this.maxPerLine > 0 ? index / this.maxPerLine : 0;
                child.localPosition = new Vector3(column * this.cellWidth, -row * this.cellHeight, 0);
                index++;
            }
        }
    }

    #endregion
}

/// <summary>
/// Lets its object be dragged while it is enabled.
/// </summary>
public class UIDragDropItem : MonoBehaviour
{
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var child = (GameObject)UnityEngine.Object.Instantiate(prefab);
        child.transform.parent = parent.transform;
        return child;
    }
}
