// Stand-in for Unity: UnityEngine.Analytics (CustomEvent keeps what was sent) and the NavMesh
// Components' NavMeshSurface (UnityEngine.AI; counts its bakes).
using System.Collections.Generic;

namespace UnityEngine.AI
{
    public class NavMeshSurface : MonoBehaviour
    {
        // How many times the NavMesh was baked.
        public int BuildCount { get; private set; }

        public void BuildNavMesh() => BuildCount++;
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok = 0 }

    public static class Analytics
    {
        public static List<KeyValuePair<string, IDictionary<string, object>>> SentEvents { get; } = new List<KeyValuePair<string, IDictionary<string, object>>>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            // A copy: callers reuse their dictionaries.
            IDictionary<string, object> data = eventData == null ? null : new Dictionary<string, object>(eventData);
            SentEvents.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, data));
            return AnalyticsResult.Ok;
        }
    }
}
