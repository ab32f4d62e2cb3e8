// Stand-in for UnityEngine.EventSystems: the scene's EventSystem and the UI object it has selected (set by the host).
namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }
		public GameObject currentSelectedGameObject;
		void OnEnable() { current = this; }
		void OnDisable() { if (current == this) current = null; }
	}
}
