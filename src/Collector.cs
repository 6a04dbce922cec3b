/*
 * Destroys any object tagged Enemy or Coins that touches this object. It handles both the trigger
 * callback and the solid-collision callback, so either collider setup works.
 */
using UnityEngine;

public class Collector : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.CompareTag("Enemy") || collision.CompareTag("Coins")){
            Destroy(collision.gameObject);
        }
    }






    private void OnCollisionEnter2D(Collision2D collision) {

        if (collision.gameObject.CompareTag("Enemy"))
        {
            Destroy(collision.gameObject);
        }
        if (collision.gameObject.CompareTag("Coins"))
        {
            Destroy(collision.gameObject);
        }
    }
}
