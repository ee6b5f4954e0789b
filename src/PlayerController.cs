/*
 * Moves a 2D rigidbody from raw axis input while the scene's CoroutineTimer reports time left. It
 * also picks an animator state from the input direction and plays a random footstep whenever the
 * step source is silent. Update samples input and velocity each frame, and FixedUpdate applies
 * them in the physics step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    public float speed;
    private bool isLookingLeft = false;
    private bool isLookingDown = false;
    private CoroutineTimer timer;

    public Animator animator;

    public Sprite anfas;
    public Sprite back;
    public Sprite right;
    public Sprite left;

    public AudioClip[] stepsClips;
    public AudioSource stepsAudio;

    private Rigidbody2D rb;
    private Vector2 moveVelocity;
    private Vector2 moveInput;

    void Start()
    {
        GetComponent<SpriteRenderer>().sprite = anfas;
        rb = GetComponent<Rigidbody2D>();
        // FixedUpdate reads this timer on every step, so the scene needs a CoroutineTimer.
        timer = FindObjectOfType<CoroutineTimer>();
    }
    private void Update()
    {
        moveInput = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
        // Normalizing keeps diagonals at the same speed: input (1, 1) becomes about (0.707, 0.707)
        // times speed.
        moveVelocity = moveInput.normalized * speed;
    }

    void FixedUpdate()
    {
        if (timer.timeleft() > 0)
        {
            rb.MovePosition(rb.position + moveVelocity * Time.fixedDeltaTime);

            // These checks are independent, so with diagonal input the vertical one runs last and
            // wins; input (-1, 1) ends at 1.
            if (moveInput.x < 0)
            {
                animator.SetInteger("AnimationNum", 4);
                if (!stepsAudio.isPlaying)
                {
                    Footsteps();
                }
            }
            if (moveInput.x > 0)
            {
                animator.SetInteger("AnimationNum", 3);
                if (!stepsAudio.isPlaying)
                {
                    Footsteps();
                }
            }
            if (moveInput.y < 0)
            {
                animator.SetInteger("AnimationNum", 2);
                if (!stepsAudio.isPlaying)
                {
                    Footsteps();
                }
            }
            if (moveInput.y > 0)
            {
                animator.SetInteger("AnimationNum", 1);
                if (!stepsAudio.isPlaying)
                {
                    Footsteps();
                }
            }

            if (moveInput.y == 0 && moveInput.x == 0)
            {
                animator.SetInteger("AnimationNum", 0);
            }
        } 
        else
        {
            // With no time left the player stays put and the idle state is shown.
            animator.SetInteger("AnimationNum", 0);
        }
    }

    void Footsteps()
    {
        // The integer Range excludes its upper bound, so n spans every clip index.
        int n = Random.Range(0, stepsClips.Length);
        stepsAudio.PlayOneShot(stepsClips[n]);
    }

    void TurnThePlayerX()
    {
        isLookingLeft = !isLookingLeft;

        transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
    }
}
