// Stand-ins for the renderer effects asset's scripts (camera shake and mesh effects), which can't
// be had here. Nothing is drawn, so they do nothing.
using UnityEngine;

public class RFX4_CameraShake : MonoBehaviour
{
    public void Set_Rotation() { }
    public void PlayShake() { }
}

public class PSMeshRendererUpdater : MonoBehaviour
{
    public void UpdateMeshEffect() { }
}
