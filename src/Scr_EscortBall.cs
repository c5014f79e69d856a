/*
 * Starts this object's Animator when the object enters a trigger tagged End, and removes the
 * object when AnimEnd is called.
 */
using UnityEngine;

public class Scr_EscortBall : MonoBehaviour
{
    public Animator anim;
    
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "End")
        {
          anim.enabled = true;
            
        }
        
    }

    /// <summary>
    /// Destroys the whole GameObject, not only this component.
    /// </summary>
    public void AnimEnd()
    {
        Destroy(gameObject);
    }
}
