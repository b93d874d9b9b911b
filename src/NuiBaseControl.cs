/*
 * Keeps each on-screen control's layout, appearance and state in fields, and defers redrawing to a
 * per-frame step. Every setter compares the new value with the old one and, only on a change,
 * stores it and calls SyncRequired. SyncRequired raises a dirty flag, and Update turns that flag
 * into one Sync call on the next frame. Changes to the transform also push the flag down the child
 * list, because those children's world placement follows this control. The child list is built by
 * FindChildren, which reparenting calls on both the old and the new parent. The recursive hidden,
 * disabled and locked setters walk that same list.
 */
using System.Diagnostics;
using System.Collections.Generic;
using UnityEngine;

public abstract class NuiBaseControl : NuiMonoBehaviour
{
        public bool m_SyncWithEditor = true;
        public bool syncWithEditor { set { m_SyncWithEditor = value; } }
        /// <summary>
        /// Raised only on a real change, after the new value is stored and the sync is queued, so
        /// handlers read the new state.
        /// </summary>
        public event EventHandler onHiddenChanged;
        public event EventHandler onDisabledChanged;
        public event EventHandler onLockedChanged;
        //----------------------------------------------------------
        private static int m_NextInstanceId = 1;
        /// <summary>
        /// Post-increment is shared by every control type, so the first control to wake gets 1, the
        /// next gets 2, and so on.
        /// </summary>
        private static int nextInstanceId { get { return m_NextInstanceId++; } }
        protected Transform m_Transform;
        protected int m_InstanceId;
        protected string m_Id;
        public string id { get { return m_Id; } }
        protected TouchBox[] m_TouchBoxes;
        public TouchBox[] touchBoxes { get { return m_TouchBoxes; } }
        protected bool m_MultiTouch;
        public bool multiTouch
        {
                get { return m_MultiTouch; }
                set { m_MultiTouch = value; }
        }
        protected SPRITE[] m_Sprites;
        public SPRITE[] sprites { get { return m_Sprites; } }
        protected NuiControlRenderer m_Renderer;
        public NuiControlRenderer controlRenderer { get { return m_Renderer; } }
        /// <summary>
        /// Holds only direct children, filled by FindChildren; it stays null until that has run or
        /// when nothing was found.
        /// </summary>
        protected List<NuiBaseControl> m_Children;
        public List<NuiBaseControl> children { get { return m_Children; } }
        //----------------------------------------------------------
        private bool m_SyncRequired;
        //----------------------------------------------------------
        public virtual Vector2 size
        {
                get { return m_Size; }
                set
                {
                        if (value != m_Size)
                        {
                                m_Size = value;
                                // Size, anchors, scale, depth and colour pass false because they
                                // affect only this control's own drawing, not where its children
                                // sit.
                                SyncRequired(false);
                        }
                }
        }
        //----------------------------------------------------------
        protected Nui.HorizontalAnchor m_HorizontalAnchor;
        public virtual Nui.HorizontalAnchor horizontalAnchor
        {
                get { return m_HorizontalAnchor; }
                set
                {
                        if (value != m_HorizontalAnchor)
                        {
                                m_HorizontalAnchor = value;
                                SyncRequired(false);
                        }
                }
        }
        //----------------------------------------------------------
        protected Nui.VerticalAnchor m_VerticalAnchor;
        public virtual Nui.VerticalAnchor verticalAnchor
        {
                get { return m_VerticalAnchor; }
                set
                {
                        if (value != m_VerticalAnchor)
                        {
                                m_VerticalAnchor = value;
                                SyncRequired(false);
                        }
                }
        }
        //----------------------------------------------------------
        public virtual Vector2 anchorOffset
        {
                get { return m_AnchorOffset; }
                set
                {
                        if (value != m_AnchorOffset)
                        {
                                m_AnchorOffset = value;
                                SyncRequired(false);
                        }
                }
        }
        //----------------------------------------------------------
        public virtual Vector2 scale
        {
                get { return m_Scale; }
                set
                {
                        if (value != m_Scale)
                        {
                                m_Scale = value;
                                SyncRequired(false);
                        }
                }
        }
        //----------------------------------------------------------
        protected float m_Depth;
        public virtual float depth
        {
                get { return m_Depth; }
                set
                {
                        if (value != m_Depth)
                        {
                                m_Depth = value;
                                SyncRequired(false);
                        }
                }
        }
        //----------------------------------------------------------
        public virtual Color colour
        {
                get { return m_Colour; }
                set
                {
                        if (m_Colour != value)
                        {
                                m_Colour = value;
                                SyncRequired(false);
                        }
                }
        }
        //----------------------------------------------------------
        public virtual Vector2 position
        {
                // Only x and y of the world position are read; z is dropped.
                get { return m_Transform.position; }
                set
                {
                        // The comparison ignores z, and assigning a Vector2 to the transform sets
                        // z to 0, so a change in x or y also flattens the control onto z = 0.
                        if (value != (Vector2)m_Transform.position)
                        {
                                m_Transform.position = value;
                                // Passes true so every descendant is marked dirty, since their
                                // world positions move with this one.
                                SyncRequired(true);
                        }
                }
        }
        //----------------------------------------------------------
        public virtual Vector2 localPosition
        {
                get { return m_Transform.localPosition; }
                set
                {
                        if (value != (Vector2)m_Transform.localPosition)
                        {
                                m_Transform.localPosition = value;
                                SyncRequired(true);
                        }
                }
        }
        //----------------------------------------------------------
        public virtual float localPositionX
        {
                get { return localPosition.x; }
                set
                {
                        // Works on a copy because Vector2 is a value type; assigning back through
                        // localPosition runs that setter's own change check and child sync.
                        Vector2 v = localPosition;
                        if (value != v.x)
                        {
                                v.x = value;
                                localPosition = v;
                                SyncRequired(true);
                        }
                }
        }
        //----------------------------------------------------------
        public virtual float localPositionY
        {
                get { return localPosition.y; }
                set
                {
                        Vector2 v = localPosition;
                        if (value != v.y)
                        {
                                v.y = value;
                                localPosition = v;
                                SyncRequired(true);
                        }
                }
        }
        //----------------------------------------------------------
        public virtual float localRotation
        {
                // Rotation is held only as the z Euler angle, which suits controls that turn
                // within the screen plane.
                get { return m_Transform.localEulerAngles.z; }
                set
                {
                        // Unity keeps Euler angles in the 0–360 range, so a value given as -90
                        // reads back as 270 and compares unequal to -90.
                        if (value != m_Transform.localEulerAngles.z)
                        {
                                Vector3 e = m_Transform.localEulerAngles;
                                e.z = value;
                                m_Transform.localEulerAngles = e;
                                SyncRequired(true);
                        }
                }
        }
        //----------------------------------------------------------
        protected NuiBaseControl m_Parent;
        public virtual NuiBaseControl parent
        {
                get { return m_Parent; }
                set
                {
                        // Reparenting keeps the local position and rotation, not the world ones.
                        // For example, a control at local (10, 0) is still at (10, 0) relative to
                        // its new parent, so it moves on screen to follow that parent.
                        NuiBaseControl oldParent = m_Parent;
                        NuiBaseControl newParent = value;
                        if (oldParent != newParent)
                        {
                                Vector3 localPosition = m_Transform.localPosition;
                                Vector3 localEulerAngles = m_Transform.localEulerAngles;
                                // A null parent detaches the control to the scene root, where its
                                // local values become world values.
                                m_Transform.parent = (newParent == null) ? null : newParent.transform;
                                m_Transform.localPosition = localPosition;
                                m_Transform.localEulerAngles = localEulerAngles;
                                // HACK - parenting a Component that has yet to be see Awake is a problem since this fires before we can find children
                                // during Sync on the NuiMonoBehaviour.
                                if (oldParent != null) oldParent.FindChildren();
                                if (newParent != null) newParent.FindChildren();
                                // m_Parent is stored only after the transform change and both
                                // child lists are rebuilt.
                                m_Parent = value;
                                SyncRequired(true);
                        }
                }
        }
        //----------------------------------------------------------
        protected bool m_Hidden;
        public virtual bool hidden
        {
                get { return m_Hidden; }
                set
                {
                        if (value != m_Hidden)
                        {
                                m_Hidden = value;
                                // Showing enables the renderer at once, while hiding waits for
                                // Update to disable it after the next Sync.
                                if (!m_Hidden && gameObject.GetComponent<Renderer>() != null)
                                        gameObject.GetComponent<Renderer>().enabled = true;
                                SyncRequired(false);
                                if (onHiddenChanged != null) onHiddenChanged(this);
                        }
                }
        }
        //----------------------------------------------------------
        public virtual bool hiddenRecursive
        {
                set
                {
                        // Applies to this control first and then depth-first through m_Children.
                        // Each level uses its own child list, so descendants are reached only if
                        // FindChildren has filled those lists.
                        hidden = value;
                        if (m_Children != null)
                                foreach (NuiBaseControl child in m_Children)
                                        child.hiddenRecursive = value;
                }
        }
        //----------------------------------------------------------
        protected bool m_Disabled;
        public virtual bool disabled
        {
                get { return m_Disabled; }
                set
                {
                        if (value != m_Disabled)
                        {
                                m_Disabled = value;
                                SyncRequired(false);
                                if (onDisabledChanged != null) onDisabledChanged(this);
                        }
                }
        }
        //----------------------------------------------------------
        public virtual bool disabledRecursive
        {
                set
                {
                        disabled = value;
                        if (m_Children != null)
                                foreach (NuiBaseControl child in m_Children)
                                        child.disabledRecursive = value;
                }
        }
        //----------------------------------------------------------
        protected Vector2 m_Size = Vector2.zero;
        protected Vector2 m_AnchorOffset = Vector2.zero;
        protected Vector2 m_Scale = Vector2.one;
        protected Color m_Colour = Color.white;
        protected bool m_Locked;
        public virtual bool locked
        {
                get { return m_Locked; }
                set
                {
                        if (value != m_Locked)
                        {
                                m_Locked = value;
                                SyncRequired(false);
                                if (onLockedChanged != null) onLockedChanged(this);
                        }
                }
        }
        //----------------------------------------------------------
        public virtual bool lockedRecursive
        {
                set
                {
                        locked = value;
                        if (m_Children != null)
                                foreach (NuiBaseControl child in m_Children)
                                        child.lockedRecursive = value;
                }
        }
        //----------------------------------------------------------
        protected void SyncRequired(bool syncChildren = false)
        {
                // Calls made while Sync runs are lost, because Update clears this flag only after
                // Sync returns.
                m_SyncRequired = true;
                // With true, the whole subtree below is marked dirty through each child's own
                // list. With false, only this control is marked.
                if (syncChildren && m_Children != null)
                        foreach (NuiBaseControl child in m_Children)
                                child.SyncRequired(syncChildren);
        }
        //----------------------------------------------------------
        protected virtual void Sync() { }
        //----------------------------------------------------------
        protected override void Awake() 
        {
                // The base Awake runs first, then the cached transform and the id are set.
                // m_Transform must be set before any setter or FindChildren uses it.
                base.Awake();
                m_Transform    = transform;
                m_InstanceId   = nextInstanceId;
                m_Id           = name;
                // An empty GameObject name gets a generated id, the full type name followed by the
                // instance number, for example "Foo [3]" for a control of type Foo with id 3. The
                // object is renamed to match, so id and name agree.
                if( m_Id.Length == 0 )
                {
                        m_Id = GetType().ToString() + " [" + m_InstanceId + "]";
                        name = m_Id;
                }
        }
        //----------------------------------------------------------
        protected virtual void Update() 
        {
                // Runs at most one Sync per frame, however many setters fired since the last
                // frame.
                if (m_SyncRequired)
                {
                        Sync();
                        m_SyncRequired = false;
                        // Hiding disables the renderer only after Sync, so Sync still runs with
                        // the hidden flag already set.
                        if (m_Hidden && gameObject.GetComponent<Renderer>() != null)
                                gameObject.GetComponent<Renderer>().enabled = false;
                }
        }
        //----------------------------------------------------------
        protected void FindChildren()
        {
                // GetComponentsInChildren also returns this object's own control, which is why the
                // capacity is one less than the count.
                NuiBaseControl[] nuiArray = gameObject.GetComponentsInChildren<NuiBaseControl>();
                if (nuiArray.Length > 0)
                {
                        m_Children = new List<NuiBaseControl>(nuiArray.Length - 1);
                        foreach (NuiBaseControl nui in nuiArray)
                        {
                                // Keeps only controls whose transform parent is this one, so
                                // grandchildren are left to their own parent's list.
                                if (nui.transform.parent == m_Transform)
                                        m_Children.Add(nui);
                        }

                } 
                else 
                {
                        // Null only when the search returned nothing. A control with no child
                        // controls normally gets an empty list, because the search finds the
                        // control itself.
                        m_Children = null;
                }
        }
        //----------------------------------------------------------
        [Conditional("UNITY_EDITOR")]
	protected void AddGizmos()
	{
                gameObject.AddComponent<NuiGizmos>();
	}
	//----------------------------------------------------------
	public static T Create<T>(string id, NuiControlRenderer renderer, Vector2 localPosition) where T : NuiBaseControl
	{
		// A null id becomes an empty name, which makes Awake generate an id such as "Foo [4]".
		id = ( id == null ) ? "" : id;
		GameObject go = new GameObject(id);
                // The object has no parent yet, so this local position is also its world position.
                go.transform.localPosition = localPosition;
                go.transform.localEulerAngles = Vector3.zero;
                // AddComponent runs Awake on the new active object before returning, so m_Renderer
                // is still unset during Awake and is assigned only afterwards.
                T control = go.AddComponent<T>();
                control.m_Renderer = renderer;
                return control;                
	}
	//----------------------------------------------------------
        public delegate void EventHandler(NuiBaseControl sender);
}
