// Stand-in for Unity Standard Assets' CrossPlatformInput: axes come from the host (Host.SetAxis).
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput;

public static class CrossPlatformInputManager
{
    public static float GetAxis(string name)
    {
        return Input.Axis(name);
    }
}
