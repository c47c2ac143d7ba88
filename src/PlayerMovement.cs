/*
 * Moves a 2D rigidbody from the Horizontal and Vertical axes, passes the direction to an Animator
 * and lets other code freeze it. Update reads input and sets the animator parameters, and
 * FixedUpdate applies the step with MovePosition. LockMovement and UnlockMovement switch both off
 * or on, and UIManager calls them around dialogues.
 */
using UnityEngine;
using System.Collections;

public class PlayerMovement : MonoBehaviour
{
    public float moveSpeed = 5f;
    private Vector2 movement;
    private Rigidbody2D rb;
    private bool isMovementLocked;
    public SpriteRenderer Sprite;
    private Animator animator;
    
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        Sprite = GetComponent<SpriteRenderer>();

    }

    void Update()
    {
        if (!isMovementLocked)
        {
            movement.x = Input.GetAxisRaw("Horizontal");
            movement.y = Input.GetAxisRaw("Vertical");

            // Diagonal input gives (1,1), whose squared length is 2. Normalising brings it to
            // about (0.71,0.71), so diagonal movement is no faster. Shorter vectors, such as
            // partial analog values, are left as they are.
            if (movement.sqrMagnitude > 1)
            {
                movement.Normalize();
            }
            animator.SetFloat("x", movement.x);
            animator.SetFloat("y", movement.y);
            animator.SetBool("IsMoving", movement != Vector2.zero);
        }
        else
        {
            movement = Vector2.zero;
            animator.SetBool("IsMoving", false);
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            Sprite.flipX = false;
            
        }
        if(Input.GetKeyUp(KeyCode.D))
        {
            Wait(3f);
            Sprite.flipX = true;

        }

    }

    void FixedUpdate()
    {
        if (!isMovementLocked)
        {
            rb.MovePosition(rb.position + movement * moveSpeed * Time.fixedDeltaTime);
        }
    }
    public void LockMovement()
    {
        isMovementLocked = true;
    }
    public void UnlockMovement()
    {
        isMovementLocked = false;
    }

    IEnumerator Wait(float time)
    {
        yield return new WaitForSeconds(1f);
        isMovementLocked = true ;
    }
}
