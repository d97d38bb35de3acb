/*
 * Moves the camera to follow a target in a 2D scene. Start finds the target and detaches the
 * camera. Each Update then either snaps the camera back inside the horizontal bounds or eases it
 * toward the target plus a look-ahead offset. The offset depends on how far the target moved in x
 * since the previous follow frame, which m_LastTargetPosition records at the end of each follow
 * step.
 */
using UnityEngine;

public class CameraTestScript : MonoBehaviour
{
    public Transform target;
    public float leftBound = -65f;
    public float rightBound = 1f;
    public float cameraDistance = -10f;

    public float damping = 1f;
    public float lookAheadFactor = 3f;
    public float lookAheadReturnSpeed = 0.5f;
    public float lookAheadMoveThreshold = 0.1f;

    private float m_OffsetZ;
    private Vector3 m_LastTargetPosition;
    private Vector3 m_CurrentVelocity;
    private Vector3 m_LookAheadPos;

    // Use this for initialization
    private void Start()
    {
        if (target == null)
        {
            // Falls back to the object tagged Player when no target is assigned.
            target = GameObject.FindGameObjectWithTag("Player").transform;
        }
        m_LastTargetPosition = target.position;
        m_OffsetZ = (transform.position - target.position).z;
        // Unparents the camera so a parent transform no longer carries its position along.
        transform.parent = null;
    }


    // Update is called once per frame
    private void Update()
    {
        if (target != null)
        {
            var desiredPosition = target.transform.localPosition;
            desiredPosition.z = cameraDistance;

            // Outside a bound the camera is pinned to it and following is skipped for that frame;
            // at exactly the bound value the next frame follows again.
            if(gameObject.transform.position.x < leftBound)
            {
                float currY = gameObject.transform.localPosition.y;
                gameObject.transform.localPosition = new Vector3(leftBound, currY, cameraDistance);
                return;
            }

            if(gameObject.transform.position.x > rightBound)
            {
                float currY = gameObject.transform.localPosition.y;
                gameObject.transform.localPosition = new Vector3(rightBound, currY, cameraDistance);
                return;
            }

            float xMoveDelta = (target.position - m_LastTargetPosition).x;

            // Example: with threshold 0.1, a 0.2 move to the right sets the offset to (3, 0, 0);
            // smaller moves let the offset shrink toward zero at lookAheadReturnSpeed units per
            // second.
            bool updateLookAheadTarget = Mathf.Abs(xMoveDelta) > lookAheadMoveThreshold;

            if (updateLookAheadTarget)
            {
                m_LookAheadPos = lookAheadFactor*Vector3.right*Mathf.Sign(xMoveDelta);
            }
            else
            {
                m_LookAheadPos = Vector3.MoveTowards(m_LookAheadPos, Vector3.zero, Time.deltaTime*lookAheadReturnSpeed);
            }

            Vector3 aheadTargetPos = desiredPosition + m_LookAheadPos;
            // damping is roughly the time SmoothDamp takes to reach the goal, and
            // m_CurrentVelocity carries its velocity between frames.
            Vector3 newPos = Vector3.SmoothDamp(transform.position, aheadTargetPos, ref m_CurrentVelocity, damping);

            transform.position = newPos;

            Debug.Log("ceva");

            m_LastTargetPosition = target.position;
        }
    }
}
