using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On "Canvas" in JUMP: isjump is 1 while the charge button is held and 2 once it is released;
/// the runner jumps on that release and sets it back to 0. The release comes through the event
/// system, which runs before the runner's Update in the same frame.
/// </summary>
public class JumpLianxi : MonoBehaviour {
    public GameObject xulianniu;
    public int isjump;

    void Start() {
        EventTrigger trigger = xulianniu.GetComponent<EventTrigger>();
        if (trigger == null) {
            trigger = xulianniu.AddComponent<EventTrigger>();
        }
        AddEventTrigger(trigger, EventTriggerType.PointerDown, Anxia);
        AddEventTrigger(trigger, EventTriggerType.PointerUp, Songkai);
    }

    void AddEventTrigger(EventTrigger trigger, EventTriggerType eventType, UnityEngine.Events.UnityAction<BaseEventData> myFunction) {
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = eventType;
        entry.callback.AddListener(myFunction);
        trigger.triggers.Add(entry);
    }

    void Anxia(BaseEventData arg0) {
        isjump = 1;
    }

    void Songkai(BaseEventData arg0) {
        if (isjump == 1) {
            isjump = 2;
        }
    }
}
