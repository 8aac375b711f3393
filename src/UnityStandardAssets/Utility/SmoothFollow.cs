using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        [SerializeField] private Transform target;
        public Vector3 CamShakeForce;
        [SerializeField] private float distance = 10.0f;
        [SerializeField] private float height = 5.0f;
        [SerializeField] private float rotationDamping;
        [SerializeField] private float heightDamping;

        private void SetCamGameOver(Transform _t)
        {
            target = _t;
        }

        void SetTarget(Transform _t)
        {
            target = _t;
            Camera me = GetComponent<Camera>();
            // CamShakeForce packs the shake settings: x is the duration, y the strength, and z the
            // vibrato, cut to an int. 90 is the randomness in degrees.
            DG.Tweening.ShortcutExtensions.DOShakePosition(me, CamShakeForce.x, CamShakeForce.y, (int)CamShakeForce.z, 90);
            // One second later the camera switches to the driver's view. Invoke finds the method
            // by name, so renaming ChangeToDriver breaks this with no compile error.
            Invoke("ChangeToDriver",1);
        }

        void ChangeToDriver()
        {
            target = GameObject.Find("Head").transform;
            distance = 4;
            height = 2;
        }

        void Start() {}

        // Update is called once per frame
        void LateUpdate()
        {
            // With no target, the camera keeps its last pose.
            if (!target)
                return;

            // Calculate the current rotation angles
            var wantedRotationAngle = target.eulerAngles.y;
            var wantedHeight = target.position.y + height;

            var currentRotationAngle = transform.eulerAngles.y;
            var currentHeight = transform.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);

            // Damp the height
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping*Time.deltaTime);

            // Convert the angle into a rotation
            var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            // The offset uses the damped yaw, not the target's yaw, so the camera swings round
            // behind the target with a lag.
            transform.position -= currentRotation * Vector3.forward * distance;

            // Set the height of the camera
            transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);

            // Always look at the target
            transform.LookAt (target);
        }
    }
}
