using UnityEngine;

/// <summary>
/// Chase camera: eases behind and above the target and looks at it, leading along the car's velocity
/// when isFollowingVelocity is set.
/// </summary>
public class CarSmoothFollow : MonoBehaviour
{
    public Transform _target;
    public Rigidbody parentRigidbody;
    public bool isFollowingVelocity = true;

    float distance = 10f;
    float height = 5f;
    float damping = 3f;
    float velocityLead = 0.3f;

    void LateUpdate()
    {
        Vector3 lead = isFollowingVelocity ? parentRigidbody.velocity * velocityLead : Vector3.zero;
        Vector3 wanted = _target.position - _target.forward * distance + Vector3.up * height;

        transform.position = Vector3.Lerp(transform.position, wanted, Time.deltaTime * damping);
        transform.LookAt(_target.position + lead);
    }
}
