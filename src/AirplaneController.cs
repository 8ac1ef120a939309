/*
 * Pushes the object forward with a Rigidbody force on each physics step and schedules its
 * destruction 15 seconds later.
 */
using UnityEngine;

public class AirplaneController : MonoBehaviour
{
    public float speed;

    private Transform Plane;
    private Rigidbody Rb;

    void Start()
    {
        Plane = transform;
        Rb = GetComponent<Rigidbody>();    
    }

    void FixedUpdate()
    {
        Rb.AddForce(transform.forward * speed * Time.deltaTime);
        Destroy(gameObject, 15);
    }


}
