using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Turns the single child "Text" grey while the button is pressed and back to white when released.
/// </summary>
public class Dianjzibianse : MonoBehaviour {

	private Text wenzi;
	// Use this for initialization
	void Start () {
		// Only objects with exactly one child get the handlers, because wenzi is taken from the
		// child named "Text".
		if (transform.childCount == 1) {
			EventTrigger trigger = gameObject.gameObject.GetComponent<EventTrigger>();
			// The EventTrigger is added first, because AddEventTrigger expects one to be there
			// already.
			if(trigger == null){
			trigger = gameObject.gameObject.AddComponent<EventTrigger>();
			}
			wenzi=transform.FindChild ("Text").GetComponent<Text>();
			AddEventTrigger(transform,EventTriggerType.PointerDown,BianseDown);//添加事件
			AddEventTrigger(transform,EventTriggerType.PointerUp,BianseUp);
		}
		}
	
	// Update is called once per frame
	void Update () {
	
		}
	public void AddEventTrigger(Transform insObject,EventTriggerType eventType,UnityEngine.Events.UnityAction<BaseEventData> myFunction)
	{
		EventTrigger trigger = insObject.GetComponent<EventTrigger>();
		EventTrigger.Entry entry=new EventTrigger.Entry();
		entry.eventID=eventType;
		entry.callback.AddListener(myFunction);
		// Each call appends another entry, so calling it twice for one event runs the handler
		// twice.
		trigger.triggers.Add (entry);
	}
	private void BianseDown(BaseEventData arg0)
	{		wenzi.color=new Color (0.59f,0.59f,0.59f,1);
	}
	private void BianseUp(BaseEventData arg0)
	{
		wenzi.color=new Color (1f,1f,1f,1);

	}
	}
