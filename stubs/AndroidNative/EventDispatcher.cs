// Stand-in for the Android Native plug-in's event dispatcher (UnionAssets.FLE), written from its
// callers: listeners by event name, each handler once; a handler may remove itself while called.
using System.Collections.Generic;

namespace UnionAssets.FLE {
	public class CEvent {
		public object data;
	}

	public delegate void DataEventHandlerFunction(CEvent e);

	public class EventDispatcher {
		readonly Dictionary<string, List<DataEventHandlerFunction>> listeners = new Dictionary<string, List<DataEventHandlerFunction>>();

		public void addEventListener(string eventName, DataEventHandlerFunction handler) {
			List<DataEventHandlerFunction> list;
			if (!listeners.TryGetValue(eventName, out list)) {
				listeners[eventName] = list = new List<DataEventHandlerFunction>();
			}
			if (!list.Contains(handler)) {
				list.Add(handler);
			}
		}
		public void removeEventListener(string eventName, DataEventHandlerFunction handler) {
			List<DataEventHandlerFunction> list;
			if (listeners.TryGetValue(eventName, out list)) {
				list.Remove(handler);
			}
		}
		public void dispatch(string eventName, object data) {
			List<DataEventHandlerFunction> list;
			if (listeners.TryGetValue(eventName, out list)) {
				foreach (DataEventHandlerFunction handler in list.ToArray()) {
					handler(new CEvent { data = data });
				}
			}
		}
	}
}
