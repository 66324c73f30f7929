// Part of the stand-in for the Unity engine (not engine code): a camera that renders nothing
// but keeps its settings and maps between world and screen with a plain perspective
// projection over the whole screen.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        public float nearClipPlane { get; set; } = 0.3f;

        // The first enabled live camera tagged MainCamera; with none, the scene's "Main Camera"
        // (the name and tag of a scene's camera object), else the first enabled live camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (!c.enabled)
                    {
                        continue;
                    }
                    if (c.gameObject.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                    if (first == null)
                    {
                        first = c;
                    }
                }
                GameObject scene = GameObject.Find("Main Camera");
                Camera main = scene != null ? scene.GetComponent<Camera>() : null;
                if (main != null && main.enabled)
                {
                    scene.tag = "MainCamera";
                    return main;
                }
                return first;
            }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        private float HalfHeight
        {
            get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f); }
        }

        // x and y in pixels from the bottom left; z is the distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight;
            float z = local.z;
            float nx = z != 0f ? local.x / (z * h * aspect) : 0f;
            float ny = z != 0f ? local.y / (z * h) : 0f;
            return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * ViewDirection(position) * position.z;
        }

        // The camera-space direction through a screen point, scaled to 1 along the view axis.
        private Vector3 ViewDirection(Vector3 screen)
        {
            float h = HalfHeight;
            float nx = screen.x / Screen.width * 2f - 1f;
            float ny = screen.y / Screen.height * 2f - 1f;
            return new Vector3(nx * h * aspect, ny * h, 1f);
        }
    }
}
