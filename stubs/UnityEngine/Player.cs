/* A stand-in for the Unity engine, not Unity itself: the part that the Unity player does. A Scene
 * holds the objects made since it was made, runs them one frame at a time with the virtual
 * buttons that went down in that frame, and gives what the screen and speakers show as one line.
 */
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Scene
	{
		//the scene that new objects join and that Input and Application speak to, each thread its own.
		[System.ThreadStatic] internal static Scene current;
		
		internal readonly List<GameObject> objects = new List<GameObject>();
		internal string[] buttons = new string[0];
		
		public bool quit; //Application.Quit() was called.
		
		public Scene()
		{
			current = this;
		}
		
		/* Frame - runs one frame: Start() once on each enabled script of an active object that has
		 * not started yet, then Update() on each of them. Returns the view of the frame.
		 */
		public string Frame(params string[] buttons)
		{
			current = this;
			this.buttons = buttons;
			
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject o in objects)
				foreach (Component c in o.components)
					if (c is MonoBehaviour script && script.enabled && o.activeInHierarchy)
						scripts.Add(script);
			
			foreach (MonoBehaviour script in scripts)
				if (!script.started)
				{
					script.started = true;
					Call(script, "Start");
				}
			
			foreach (MonoBehaviour script in scripts)
				Call(script, "Update");
			
			return View();
		}
		
		//Unity finds Start and Update by name, private or not.
		static void Call(MonoBehaviour script, string method)
		{
			MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(script, null);
		}
		
		/* View - the screen and speakers as one line, " | " between the items: the text of each
		 * enabled GUIText, the name of each enabled GUITexture (W/Signal for a child), each Renderer's
		 * object with its material (Paper/Uncrumpled:message1), all of active objects, and each
		 * unmuted AudioSource played in this frame (♪stompSound).
		 */
		string View()
		{
			List<string> items = new List<string>();
			foreach (GameObject o in objects)
				foreach (Component c in o.components)
				{
					bool shown = o.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
					if (c is GUIText text && shown && text.text != string.Empty)
						items.Add(text.text);
					else if (c is GUITexture && shown)
						items.Add(Path(o));
					else if (c is Renderer r && shown)
						items.Add(Path(o) + (r.material == null ? "" : ":" + r.material.name));
					else if (c is AudioSource sound)
					{
						if (sound.played && !sound.mute)
							items.Add("♪" + o.name);
						sound.played = false;
					}
				}
			return string.Join(" | ", items);
		}
		
		static string Path(GameObject o)
		{
			Transform parent = o.transform.parent;
			return parent == null ? o.name : Path(parent.gameObject) + "/" + o.name;
		}
	}
	
	public static class Input
	{
		//true for a virtual button that went down in this frame.
		public static bool GetButtonDown(string buttonName)
		{
			// A name that is not a button gives false here, unlike Unity, which throws an
			// ArgumentException for a button missing from the input settings.
			return System.Array.IndexOf(Scene.current.buttons, buttonName) >= 0;
		}
	}
	
	public static class Application
	{
		public static void Quit()
		{
			Scene.current.quit = true;
		}
	}
}
