/*
 * Drives a 2D player character and its coin progression. Update moves the transform from
 * horizontal input, sets the walk animation and records a jump press, which FixedUpdate turns into
 * one upward impulse. Collisions and triggers handle landing, enemy contact (a lose message on the
 * Canvas, then the player is destroyed) and coin pickups. Coins count in poin, and hitting maxCoin
 * exactly advances level and raises static events. Height and Height2 objects reset poin and raise
 * maxCoin, and every event raiser null-checks so missing subscribers are harmless.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Target count for the current stage: 5 at first, then 7 after Height and 9 after Height2.
    /// </summary>
    private int maxCoin = 5;
    /// <summary>
    /// Stage 1 to 3 picks the outcome when a target is reached; once it becomes 4, no coin branch
    /// matches again.
    /// </summary>
    private int level = 1;

    public delegate void PlayerCoin();
    public delegate void PlayerLevel();

    /// <summary>
    /// Static, so subscribers attach to the class rather than to one Player instance.
    /// </summary>
    public static event PlayerCoin PlayerMaxCoinLvl1;
    public static event PlayerCoin PlayerMaxCoinLvl2;
    public static event PlayerCoin PlayerMaxCoinLvl3;
    public static event PlayerCoin PlayerCoinInfo;
    public static event PlayerCoin PlayercoinsetMaxLvl2;
    public static event PlayerCoin Deleteflag;
    public static event PlayerLevel Playerlevel1;
    public static event PlayerLevel Playerlevel2;

    /// <summary>
    /// The null check avoids invoking an event that has no subscribers, which would throw.
    /// </summary>
    void DelFlag()
    {
        if (Deleteflag != null)
        {
            Deleteflag();
        }
    }

    void PlayerMaxCoin()
    {
        if (PlayerMaxCoinLvl1 != null)
        {
            PlayerMaxCoinLvl1();
        }
    }

    void PlayerMaxCoin2()
    {
        if (PlayerMaxCoinLvl2 != null)
        {
            PlayerMaxCoinLvl2();
        }
    }

    void PlayerMaxCoin3()
    {
        if(PlayerMaxCoinLvl3 != null)
        {
            PlayerMaxCoinLvl3();
        }
    }

    void PlayerLevelSet1()
    {
        if (Playerlevel1 != null)
        {
            Playerlevel1();
        }
    }

    void PlayerLevelSet2()
    {
        if(Playerlevel2 != null)
        {
            Playerlevel2();
        }
    }

    void PlayerCoin2()
    {
        if(PlayerCoinInfo != null)
        {
            PlayerCoinInfo();
        }
    }

    void CoinSetMax()
    {
        if(PlayercoinsetMaxLvl2 != null)
        {
            PlayercoinsetMaxLvl2();
        }
    }

    /// <summary>
    /// Coins collected in the current stage, reset to 0 by Height and Height2 collisions.
    /// </summary>
    [HideInInspector]
    public int poin = 0;

    [SerializeField]
    private float moveForce = 10f;
    [SerializeField]
    private float jumpForce = 11f;
    private float movx;
    private float movy;

    private string WALK_ANIM = "Walk"; //refer to the bool parameter in animations
    private string GROUND_TAG = "Ground";
    private string ENEMY_TAG = "Enemy";
    private string Coin_TAG = "Coins";

    private Rigidbody2D myBody;
    private SpriteRenderer sr;
    private Animator anim;

    /// <summary>
    /// Starts true so the first jump works before any Ground contact; only a Ground collision sets
    /// it again.
    /// </summary>
    private bool isGrounded = true;
    /// <summary>
    /// Set in Update and consumed in FixedUpdate, carrying the input into the physics step.
    /// </summary>
    private bool justJumped;

    [SerializeField]
    private GameObject arrow;
    [SerializeField]
    private GameObject arrow2;
    [SerializeField]
    private GameObject winText;
    [SerializeField]
    private GameObject loseText;

    private GameObject setArrow;
    private GameObject setArrow2;
    private GameObject setwinText;
    private GameObject setloseText;

    private GameObject canvas;

    private void Awake()
    {
        canvas = GameObject.Find("Canvas");

        myBody = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        sr = GetComponent<SpriteRenderer>();
        level = 1;

    }

    private void Start()
    {

    }

    private void Update()
    {

        PlayerMoveKeyboard();
        AnimatePlayer();

        if (Input.GetButtonDown("Jump") || Input.GetKeyDown(KeyCode.UpArrow))
        {
            justJumped = true;
        }

    }

    private void FixedUpdate()
    {
        PlayerJump();
    }


    void PlayerMoveKeyboard()
    {

        movx = Input.GetAxisRaw("Horizontal");

        // Moves the transform directly, scaled by frame time: movx 1 with moveForce 10 gives 10
        // units per second.
        transform.position += new Vector3(movx, 0f, 0f) * Time.deltaTime * moveForce;

    }

    void AnimatePlayer()
    {

        if (movx > 0)
        {
            anim.SetBool(WALK_ANIM, true);
            sr.flipX = false;
        }
        else if (movx < 0)
        {
            anim.SetBool(WALK_ANIM, true);
            sr.flipX = true;
        }
        else
        {
            anim.SetBool(WALK_ANIM, false);
        }

    }

    void PlayerJump()
    {

        // An impulse of jumpForce 11 is applied once, because isGrounded is cleared immediately.
        if (justJumped && isGrounded)
        {
            isGrounded = false;
            myBody.AddForce(new Vector2(0f, jumpForce), ForceMode2D.Impulse);
        }

        // Cleared either way, so a press made while airborne is dropped rather than kept until
        // landing.
        justJumped = false;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {

        if (collision.gameObject.CompareTag(GROUND_TAG))
        {
            isGrounded = true;
        }

        if (collision.gameObject.CompareTag(ENEMY_TAG))
        {

            // The copy is parented to the Canvas, scale is reset to 1 and it is centred on the
            // Canvas.
            setloseText = Instantiate(loseText);
            setloseText.transform.SetParent(canvas.transform);
            setloseText.transform.localScale = new Vector3(1f, 1f, 1f);
            setloseText.transform.position = canvas.transform.position;

            // Destroy takes effect after the frame, so the remaining tag checks in this call still
            // run.
            Destroy(this.gameObject);

        }

        if (collision.gameObject.CompareTag("Height"))
        {
            PlayerLevelSet1();
            CoinSetMax();
            poin = 0;
            maxCoin = 7;

            // Removing the object makes each stage change happen only once.
            Destroy(collision.gameObject);
        }

        if (collision.gameObject.CompareTag("Height2"))
        {
            DelFlag();
            PlayerLevelSet2();
            CoinSetMax();
            poin = 0;
            maxCoin = 9;

            Destroy(collision.gameObject);
        }

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag(ENEMY_TAG))
        {
            setloseText = Instantiate(loseText);
            setloseText.transform.SetParent(canvas.transform);
            setloseText.transform.localScale = new Vector3(1f, 1f, 1f);
            setloseText.transform.position = canvas.transform.position;

            Destroy(this.gameObject);
        }

        if (collision.CompareTag(Coin_TAG))
        {

            poin++;
            PlayerCoin2();
            Destroy(collision.gameObject);

            // Equality, not at least: with maxCoin 5 the fifth coin fires this branch, and the
            // next stage needs poin reset by a Height collision before it can match again.
            if (poin == maxCoin && level == 1)
            {
                setArrow = Instantiate(arrow);
                PlayerMaxCoin();
                PlayerMaxCoin2();


                level++;
            }
            else if (poin == maxCoin && level == 2)
            {
                setArrow2 = Instantiate(arrow2);
                PlayerMaxCoin2();
                level++;
            }
            else if(poin == maxCoin && level == 3)
            {
                setwinText = Instantiate(winText);
                setwinText.transform.SetParent(canvas.transform);
                setwinText.transform.localScale = new Vector3(1f, 1f, 1f);
                setwinText.transform.position = canvas.transform.position;

                PlayerMaxCoin3();
                PlayerMaxCoin2();

                // Level becomes 4, so later coins only increment poin and raise PlayerCoinInfo.
                level++;
            }

        }
    }



}
