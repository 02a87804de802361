/*
 * Switches between two camera scripts on this object: the orbit script at index 0 and the
 * touch-driven interior script at index 1. Only one is enabled at a time. Start points both at
 * Target and enables DefaultCamera. ExteriorCamera and InteriorCamera also swap the vehicle's
 * interior and exterior meshes and show or hide its human mesh, following the CarCameras flags,
 * and toggle the camera slider. BusStopCam parks the camera at a given transform with both scripts
 * off, then restores the previous view.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {

    public MainGameplay main;
	public Transform Target; // Our target
	public int DefaultCamera; // Default Camera index
	private MonoBehaviour[] m_cameraScript; // References Camera scripts
	public int m_currCamera; // Camera that is active
	/// <summary>
	/// This must match the array filled in Start. DefaultCamera must be 0 or 1, or indexing throws.
	/// </summary>
	private int m_numCameras = 2; // Number Of Cameras

	public CamInterior m_camInt;
	public MobileOrbitCam m_scrMouseOrbit;
    public CarCameras m_targetCams;

    private int last_used_cam = 0;
    private float ext_cam_lerp_update = 0;

	void Start () {
		// Set our current camera
		m_currCamera = DefaultCamera;
		
		// Grab scripts
		m_camInt = (CamInterior)GetComponent(typeof(CamInterior));
		// Both components must be on this same object, or the casts yield null and the target
		// assignments below throw.
		m_scrMouseOrbit = (MobileOrbitCam)GetComponent(typeof(MobileOrbitCam));
		
		// set up array and turn off scripts
		m_cameraScript = new MonoBehaviour [m_numCameras];
		
		m_cameraScript[0] = m_scrMouseOrbit;
		m_cameraScript[1] = m_camInt;

        m_scrMouseOrbit.target = Target;
        m_camInt.target = Target;
		
		// Disabling both scripts first leaves only the default one running.
		for(int i =0; i < m_numCameras; i++) {
			m_cameraScript[i].enabled = false; 
		}	
		
		// Set active camera as DefaultCam
		m_cameraScript[m_currCamera].enabled = true;	

	}

    public int GetCurrentCam() {
        return m_currCamera;
    }

    void LateUpdate() {
        // Ends the orbit easing 2 seconds after ExteriorCamera stamped ext_cam_lerp_update.
        if(m_scrMouseOrbit.lerp_movement && Time.time - ext_cam_lerp_update > 2) {
            m_scrMouseOrbit.lerp_movement = false;
        }
    }

    public void UpdateTarget(Transform t) {
        Target = t;
        m_scrMouseOrbit.target = Target;
        // InteriorCamera later replaces this target with the vehicle's interior camera point.
        m_camInt.target = Target;
    }

    public void BusStopCam(bool on, Transform pos) {
        if(on) {
            if(m_targetCams.needs_interior_change) {
                m_targetCams.interiorMesh.SetActive(false);
                m_targetCams.exteriorMesh.SetActive(true);
            }
            // The saved index decides which view is restored when the bus-stop view is turned off.
            last_used_cam = m_currCamera;
            m_scrMouseOrbit.enabled = false;
            m_camInt.enabled = false;
            transform.position = pos.position;
            transform.rotation = pos.rotation;
        } else {
            // Any saved value other than 0 restores the interior view.
            if(last_used_cam == 0) {
                ExteriorCamera();
            } else {
                InteriorCamera();
            }
        }
    }

	/// <summary>
	/// Toggles between the two views. Any other value of m_currCamera does nothing.
	/// </summary>
	public void Next () {
        if (m_currCamera == 0) {
                InteriorCamera();
        } else if (m_currCamera == 1) {
				ExteriorCamera();
		}		
	}

    public void ExteriorCamera() {
        m_currCamera = 0;
        m_camInt.enabled = false;
        m_scrMouseOrbit.enabled = true;
        // Eases the orbit camera back into place; LateUpdate ends the lerp after 2 seconds.
        m_scrMouseOrbit.lerp_movement = true;
        ext_cam_lerp_update = Time.time;
        if (m_targetCams.needs_interior_change) {
            m_targetCams.interiorMesh.SetActive(false);
            m_targetCams.exteriorMesh.SetActive(true);
        }
        if (m_targetCams.needs_human_hide) {
            m_targetCams.human_mesh.SetActive(true);
        }
        // The camera slider is shown only in the exterior view.
        main.cam_slider.gameObject.SetActive(true);
    }
    public void InteriorCamera() {
        m_currCamera = 1;
        m_scrMouseOrbit.enabled = false;
        m_camInt.enabled = true;
        // The interior view follows the vehicle's own interior point rather than Target.
        m_camInt.target = m_targetCams.interiorCamera; 
        if (m_targetCams.needs_interior_change) {
            m_targetCams.interiorMesh.SetActive(true);
            m_targetCams.exteriorMesh.SetActive(false);
        }
        if (m_targetCams.needs_human_hide) {
            m_targetCams.human_mesh.SetActive(false);
        }
        main.cam_slider.gameObject.SetActive(false);
    }

}
