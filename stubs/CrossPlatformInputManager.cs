// Replacement of the Standard Assets CrossPlatformInputManager: named virtual axes kept in memory.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static Dictionary<string, VirtualAxis> axes = new Dictionary<string, VirtualAxis>();

        public static bool AxisExists(string name) { return axes.ContainsKey(name); }
        public static void RegisterVirtualAxis(VirtualAxis axis) { axes.Add(axis.name, axis); }
        public static void UnRegisterVirtualAxis(string name) { axes.Remove(name); }
        public static void SetAxis(string name, float value) { axes[name].value = value; }
        public static float GetAxis(string name) { return axes.TryGetValue(name, out var axis) ? axis.value : 0; }

        public class VirtualAxis
        {
            public string name { get; private set; }
            internal float value;

            /// <summary>
            /// matchWithInputManager is ignored here, unlike the Standard Assets class, which keeps
            /// it in a property.
            /// </summary>
            public VirtualAxis(string name, bool matchWithInputManager)
            {
                this.name = name;
            }

            public void Remove() { UnRegisterVirtualAxis(name); }
        }
    }
}
