using UnityEngine;

/// <summary>
/// Holds per-vehicle camera data. Its flags tell CameraControl whether to swap interior and
/// exterior meshes and whether to hide the human mesh when switching views.
/// </summary>
public class CarCameras : MonoBehaviour
{   public bool needs_interior_change;
    public bool needs_human_hide;
    public GameObject interiorMesh;
    public GameObject exteriorMesh;
    public GameObject human_mesh;

    public float viewDistance = 10f;
    public float viewHeight = 20f;
    public float viewDamping = 3f;
    public float viewMinDistance = 3.8f;
    public float viewMinHeight;
    public Transform interiorCamera;
    public Transform CameraLookAtPoint;

    private int m_currentFixedCam;
}
