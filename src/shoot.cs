using System;
using UnityEngine;

[System.Serializable]
public class shoot : MonoBehaviour
{
     public Transform projectile;
     public float bulletSpeed = 20;

     public virtual void  Update (){
        if (Input.GetButtonDown ("Fire1")){
         Transform clone = (Transform)Instantiate (projectile, transform.position, transform.rotation);
         // The projectile needs a Rigidbody. One default-mode force acts for a single physics
         // step: 20 on mass 1 over 0.02 s gives 0.4 m/s.
         clone.rigidbody.AddForce(clone.transform.forward * bulletSpeed);
        }
    }
}
