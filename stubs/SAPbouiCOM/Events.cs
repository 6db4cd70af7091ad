// Stand-in for the ERP client's UI API: the event objects and the handler signatures of the
// client's application events.
namespace SAPbouiCOM
{
    public delegate void _IApplicationEvents_ItemEventEventHandler(string FormUID, ref ItemEvent pVal, out bool BubbleEvent);
    public delegate void _IApplicationEvents_MenuEventEventHandler(ref MenuEvent pVal, out bool BubbleEvent);
    public delegate void _IApplicationEvents_FormDataEventEventHandler(ref BusinessObjectInfo BusinessObjectInfo, out bool BubbleEvent);
    public delegate void _IApplicationEvents_RightClickEventEventHandler(ref ContextMenuInfo eventInfo, out bool BubbleEvent);

    /// <summary>
    /// The client's item event carries more members than this stub, for instance CharPressed,
    /// Modifiers, ItemChanged and InnerEvent.
    /// </summary>
    public class ItemEvent
    {
        public BoEventTypes EventType { get; internal set; }
        public string FormUID { get; internal set; }
        public string FormTypeEx { get; internal set; }
        public int FormTypeCount { get; internal set; }
        /// <summary>The form's mode as a number, as the client gives it (1 = OK).</summary>
        public int FormMode { get; internal set; }
        public string ItemUID { get; internal set; }
        public string ColUID { get; internal set; }
        public int Row { get; internal set; }
        public bool BeforeAction { get; internal set; }
        public bool Before_Action { get { return BeforeAction; } }
        public bool ActionSuccess { get; internal set; }
    }

    public class MenuEvent
    {
        public string MenuUID { get; internal set; }
        public bool BeforeAction { get; internal set; }
    }

    public class BusinessObjectInfo
    {
        public BoEventTypes EventType { get; internal set; }
        public string FormUID { get; internal set; }
        public string FormTypeEx { get; internal set; }
        public string Type { get; internal set; }
        public string ObjectKey { get; internal set; }
        public bool BeforeAction { get; internal set; }
        public bool ActionSuccess { get; internal set; }
    }

    public class ContextMenuInfo
    {
        public BoEventTypes EventType { get; internal set; }
        public string FormUID { get; internal set; }
        public string ItemUID { get; internal set; }
        public string ColUID { get; internal set; }
        public int Row { get; internal set; }
        public bool BeforeAction { get; internal set; }
    }
}
