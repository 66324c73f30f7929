/*
 * Runs a short random camera shake after each PLAYER_HURT event. The singleton registers for the
 * event when first created. On a hit it starts a 0.3-second shake on the main camera's
 * FPSCameraController, and each Update call offsets the camera until the time runs out.
 */
using UnityEngine;

/// <summary>
/// Shakes the battle camera for a moment each time the player is hurt. Its Update is driven by
/// FPSCameraController every frame.
/// </summary>
public class ShockScreenCtrl
{
    private const float SHOCK_TIME = 0.3f;
    private const float SHOCK_RANGE = 0.05f;

    private static ShockScreenCtrl m_instance;
    private FPSCameraController m_camera;
    private float m_leftTime;

    public static ShockScreenCtrl Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ShockScreenCtrl();
            }
            return m_instance;
        }
    }

    private ShockScreenCtrl()
    {
        vp_GlobalEvent.Register(EventName.PLAYER_HURT, Shock);
    }

    private void Shock()
    {
        // A hit during a running shake neither restarts nor lengthens it.
        if (m_leftTime > 0)
        {
            return;
        }
        m_camera = Camera.main.GetComponent<FPSCameraController>();
        m_leftTime = SHOCK_TIME;
        m_camera.BeginDetlaShack();
    }

    public void Update()
    {
        if (m_leftTime <= 0 || m_camera == null)
        {
            return;
        }
        m_leftTime -= Time.deltaTime;
        if (m_leftTime > 0)
        {
            m_camera.AddDetlaPos(Random.insideUnitSphere * SHOCK_RANGE);
        }
        else
        {
            // The first frame past the time ends the shake; after that Update returns at once
            // until the next hit.
            m_camera.EndDetlaShack();
        }
    }
}
