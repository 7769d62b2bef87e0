/*
 * Drives a runner character moved by a CharacterController. Each myUpdate applies gravity, reads
 * taps or the mouse, moves the body forward along with its vertical speed, detects landing and
 * picks an animation for the current State. Behaviour branches on the active scene name: "JUMP"
 * charges jump height while a practice flag is set and jumps on release, while "JINBI" and
 * single-player levels jump on a tap below the top eighth of the screen. Two-player levels split
 * the screen, so the object named "Player" takes the lower half and "Player2" the upper half.
 * Jumps set m_verticalSpeed, m_jumping, m_jumpIndex and the JUMP state, which the landing check
 * later resets, and the saved level tiaoyueli raises jump height and allows a double jump at 10 or
 * more.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Two Runner objects can exist, named Player and Player2, and both run this same code, so the
/// static members instence and inside are shared between them.
/// </summary>
public class Runner : BasePlayer {
    public enum State2 {
        Start,
        Game,
        Zanting,
        Win
    }

    /// <summary>
    /// m_state drives movement (RUN and JUMP move forward), input (IDLE ignores it) and the
    /// animation choice.
    /// </summary>
    public enum State {
        IDLE,
        RUN,
        WIN,
        JUMP
    }

    /// <summary>
    /// Set in every Awake, so with two runners it holds whichever one woke last.
    /// </summary>
    public static Runner instence;
    public AnimationClip idleAnimation;

    public AnimationClip runAnimation;
    public AnimationClip winAnimation;
    public AnimationClip jumpPoseAnimation;
    public AnimationClip walk;
    public Animation m_animation;

    private CharacterController m_characterController;
    public State m_state;

    /// <summary>
    /// Signed vertical velocity added to the motion each frame; applyGravity changes it by gravity
    /// per second and every jump overwrites it.
    /// </summary>
    private float m_verticalSpeed;
    /// <summary>
    /// Counts down by dt each myUpdate; a tap jump needs it below zero, so tap jumps are at least
    /// jumpCooldownTime apart.
    /// </summary>
    private float m_jumpCooldownTime;
    private bool m_jumping;

    private CollisionFlags m_collisionFlags;
    /// <summary>
    /// Jumps made since the last landing; mid-air jumps are allowed while it is above 0 and below
    /// maxNomJumps, so with maxNomJumps 2 one extra jump can follow the ground jump.
    /// </summary>
    private int m_jumpIndex;

    private bool m_requestJump;
    private float m_horz;

    public SimpleGun[] guns;

    public KeyCode actionKey = KeyCode.X;
    /// <summary>
    /// Height fed to calculateJumpVerticalSpeed; several methods rewrite it from tiaoyueli, and in
    /// the JUMP scene it is the charge level from 0 to 10.
    /// </summary>
    public float jumpHeight = 0.5f;
    /// <summary>
    /// The sign decides which way is down: with positive gravity, speed falls toward negative Y and
    /// ground is CollisionFlags.Below; otherwise ground is CollisionFlags.Above.
    /// </summary>
    public float gravity = -20.0f;
    public float jumpCooldownTime = 0.05f;
    public int maxNomJumps = 1;

    private bool m_alive = true;
    public float horzScalar = 5.0f;

    private float fireRate = 4.754f;
    public Animation fei;
    public Image jindutiao;
    public Text xianshijindu;
    private float nextFire;
    public GameObject xulipar;
    private bool isbofang = true;
    /// <summary>
    /// Multiplies jump speed, and some heights, so its sign can flip the jump direction.
    /// </summary>
    public int fisfangjump = 1;
    /// <summary>
    /// When false, handleJumping ignores every tap jump.
    /// </summary>
    public bool winjump = true;
    /// <summary>
    /// When set, the next non-IDLE handleInput jumps once at the mouse position and clears it.
    /// </summary>
    public bool JiaochenJump;
    /// <summary>
    /// When set, the next non-IDLE handleInput performs the forced high jump Qiangzhitiaoyue once
    /// and clears it.
    /// </summary>
    public bool dsadd;
    public ParticleSystem par;

    /// <summary>
    /// Shared by all runners; handleJumping sets it right after entering JUMP.
    /// </summary>
    public static bool inside;

    void Awake() {
        instence = this;
        m_characterController = gameObject.GetComponent<CharacterController>();
        // The JUMP scene starts at zero height because the height there is charged by holding. In
        // Level-1 and JINBI, tiaoyueli 5 gives 0.5 + 5 * 0.04 = 0.7, and at 10 or more the wing
        // object fei is shown and a double jump is allowed.
        if (SceneManager.GetActiveScene().name.Equals("JUMP")) {
            jumpHeight = 0;
            jindutiao.fillAmount = 0;
        }
        if (SceneManager.GetActiveScene().name.Equals("Level-1") || SceneManager.GetActiveScene().name.Equals("JINBI")) {
            jumpHeight += PlayerPrefs.GetInt("tiaoyueli") * 0.04f;
            if (PlayerPrefs.GetInt("tiaoyueli") >= 10) {
                maxNomJumps = 2;
                fei.gameObject.SetActive(true);
            }
        }
        // The canvas is cached so handleJumping can turn tap positions into tap-circle positions;
        // the circle starts hidden.
        canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        tapCircle.gameObject.SetActive(false);
    }

    public override void myUpdate2(float dt) {
        base.myUpdate2(dt);
        // While IDLE, the time scale is forced back to normal speed on every update.
        if (m_state == State.IDLE) {
            Time.timeScale = 1f;
        } else {
        }
    }

    /// <summary>
    /// Subscribes to static events; OnDisable removes the same handlers, so a disabled or destroyed
    /// runner stops receiving them.
    /// </summary>
    public override void OnEnable() {
        base.OnEnable();
        BaseGameManager.onGameStart += onStartGame;
        MobileInputManager.onJump += requestJump;
    }

    public override void OnDisable() {
        base.OnDisable();
        BaseGameManager.onGameStart -= onStartGame;
        MobileInputManager.onJump -= requestJump;
    }

    private void requestMov(float dir) {
    }

    /// <summary>
    /// Only records the request; handleInput clears the flag after tap jumps.
    /// </summary>
    private void requestJump() {
        m_requestJump = true;
    }

    private void removeMe() {
        // The m_alive guard keeps Destroy from being issued twice.
        if (gameObject && m_alive) {
            m_alive = false;
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Game start moves the runner out of IDLE, which enables input and forward movement.
    /// </summary>
    private void onStartGame() {
        m_state = State.RUN;
    }

    private Canvas canvas;
    public TapCircle tapCircle;

    private void updateCooldownTimers(float dt) {
        m_jumpCooldownTime -= dt;
    }

    /// <summary>
    /// Order matters: applyGravity reads ground contact from the previous Move's collision flags,
    /// then input may replace the vertical speed, then move updates the flags that the landing
    /// check below reads.
    /// </summary>
    public override void myUpdate(float dt) {
        base.myUpdate(dt);
        applyGravity();
        handleInput();

        if (m_state == State.RUN || m_state == State.JUMP) {
            move(transform.forward.normalized * moveSpeed, dt);
        }
        updateCooldownTimers(dt);

        // Landing ends a jump. Resetting the index makes the next jump a ground jump, and in
        // Level-1 and JINBI maxNomJumps is restored because Tiaoyuezhixing may have raised it to
        // 3.
        if (isOnGround() && m_jumping) {
            m_jumpIndex = 0;
            m_jumping = false;
            m_state = State.RUN;
            RunnerManager.playerLand(transform.position);
            if (SceneManager.GetActiveScene().name.Equals("Level-1") || SceneManager.GetActiveScene().name.Equals("JINBI") ) {
                if (PlayerPrefs.GetInt("tiaoyueli") >= 10) {
                    maxNomJumps = 2;
                }else
                    maxNomJumps = 1;
            }
        }
        // In the JUMP scene the runner travels forward only while airborne: speed 8 during a jump
        // and 0 otherwise.
        if (SceneManager.GetActiveScene().name.Equals("JUMP")) {
            updateAnimations2();
            if (m_jumping) {
                moveSpeed = 8;
            }
            else {
                moveSpeed = 0;
            }
        }else
        updateAnimations();
    }

    /// <summary>
    /// ClampForever holds the clip on its last frame until another clip cross-fades in; ac.name
    /// must be a clip in m_animation.
    /// </summary>
    private void playAnimation(AnimationClip ac, bool clampForever) {
        if (m_animation && ac) {
            if (clampForever) {
                m_animation[ac.name].wrapMode = WrapMode.ClampForever;
            }
            m_animation.CrossFade(ac.name);
        }
    }

    /// <summary>
    /// Also plays the wing animation fei in step with the body; the particle Stop calls are wrapped
    /// so that a missing par does not break the frame.
    /// </summary>
    private void updateAnimations() {
        switch (m_state) {
            case State.IDLE:
            playAnimation(walk, false);
                fei.Play("run");
                try { par.Stop();} catch { }
            break;
            case State.RUN:
                playAnimation(runAnimation, false);
                fei.Play("run");
                break;
            case State.JUMP:
                playAnimation(jumpPoseAnimation, true);
                fei.Play("jump");
                break;
            case State.WIN:
                playAnimation(winAnimation, false);
                try { par.Stop(); } catch { }
                break;
        }
    }
    /// <summary>
    /// JUMP-scene variant: the walk clip serves both IDLE and RUN, and fei is not touched.
    /// </summary>
    private void updateAnimations2() {
        switch (m_state) {
            case State.IDLE:
                playAnimation(walk, false);
                try { par.Stop(); } catch { }
                break;
            case State.RUN:
                playAnimation(walk, false);
                break;
            case State.JUMP:
                playAnimation(jumpPoseAnimation, true);
                break;
            case State.WIN:
                playAnimation(winAnimation, false);
                try { par.Stop(); } catch { }
                break;
        }
    }

    /// <summary>
    /// Nothing happens in IDLE. The branches go by scene: JUMP charges, JINBI and single-player
    /// levels take one tap, and the final branch handles two players when player[1] of
    /// Menuzhengchang is active.
    /// </summary>
    private void handleInput() {
        if (m_state != State.IDLE) {
            if (SceneManager.GetActiveScene().name.Equals("JUMP")) {
                // While the practice flag isjump is 1, height grows by 3 per second up to 10.
                // After 2 s it is 6, the bar shows 0.6 and the label 60%, and at the cap the
                // charge sound stops. isbofang lets the charge sound start only once per charge.
                if (GameObject.Find("Canvas").GetComponent<JumpLianxi>().isjump == 1) {
                    jumpHeight += Time.deltaTime * 3f;
                    if (jumpHeight > 10) {
                        jumpHeight = 10;
                        Audioyinyue.instence.AudioStop();
                    }
                    jindutiao.fillAmount = jumpHeight / 10;
                    if (isbofang) {
                        Audioyinyue.instence.Xuli();
                        isbofang = false;
                    }
                    xulipar.SetActive(true);
                }
                // The charged jump fires only on release while isjump is 2. It then resets the height, bar
                // and isjump to 0 for the next charge.
                if (Input.GetMouseButtonUp(0) && GameObject.Find("Canvas").GetComponent<JumpLianxi>().isjump == 2) {
                    xulipar.SetActive(false);
                    isbofang = true;
                    Audioyinyue.instence.AudioStop();
                    Vector2 moup = Input.mousePosition;
                    handleJumping(moup);
                    m_requestJump = false;
                    jumpHeight = 0;
                    jindutiao.fillAmount = 0;
                    GameObject.Find("Canvas").GetComponent<JumpLianxi>().isjump = 0;
                }
                xianshijindu.text = (jindutiao.fillAmount * 100).ToString("0.") + "%";
            }

            else if (SceneManager.GetActiveScene().name.Equals("JINBI")) {
                // With the double jump, a new mouse press below the top eighth of the screen jumps
                // (on a 1920-pixel screen, y below 1680). Otherwise exactly one touch, on the
                // object named Player, is needed, and it is tested every frame it is held, so the
                // ground and cooldown checks in handleJumping do the gating.
                if (maxNomJumps > 1) {
                    if (Input.GetMouseButtonDown(0)) {
                        if (Input.mousePosition.y < Screen.height - Screen.height / 8) {
                            Vector2 moup = Input.mousePosition;
                            handleJumping(moup);
                            m_requestJump = false;
                        }
                    }
                }
                else
                    switch (Input.touchCount) {
                        case 0:
                            break;
                        case 1:
                        if (Input.GetTouch(0).position.y < Screen.height - Screen.height / 8 && gameObject.name.Equals("Player")) {
                            Vector2 moup = Input.GetTouch(0).position;
                            handleJumping(moup);
                            m_requestJump = false;
                        }
                        break;
                    }
                // Any pending MobileInputManager request is dropped every frame in this scene.
                m_requestJump = false;
            }
            else if (!GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[1].gameObject.activeSelf) {
                if (maxNomJumps > 1) {
                    if (Input.GetMouseButtonDown(0))
                    {
                        if (Input.mousePosition.y < Screen.height - Screen.height / 8)
                        {
                            Vector2 moup = Input.mousePosition;
                            handleJumping(moup);
                            m_requestJump = false;
                        }
                    }
                }
                else
                    switch (Input.touchCount) {
                        case 0:
                            break;
                        case 1:
                        if (Input.GetTouch(0).position.y < Screen.height - Screen.height / 8 && gameObject.name.Equals("Player")) {
                            Vector2 moup = Input.GetTouch(0).position;
                            handleJumping(moup);
                            m_requestJump = false;
                        }
                        break;
                    }
            } else {
                // Two-player split: Player reacts to touches in the lower half, and Player2 to
                // touches between the middle and the top eighth. Each runner filters by its own
                // object name.
                switch (Input.touchCount) {
                    case 0:
                        break;
                    case 1:
                    // With the double jump, only touches that just began count, so a held finger
                    // cannot repeat the mid-air jump; without it, a held touch retries every
                    // frame.
                    if (maxNomJumps > 1) {
                        if (Input.GetTouch(0).phase == TouchPhase.Began) {
                            if (Input.GetTouch(0).position.y < Screen.height / 2 && gameObject.name.Equals("Player")) {
                                Vector2 moup = Input.GetTouch(0).position;
                                handleJumping(moup);
                                m_requestJump = false;
                            }
                        }
                        if (Input.GetTouch(0).phase == TouchPhase.Began) {
                            if (Input.GetTouch(0).position.y < Screen.height - Screen.height / 8) {
                                if (Input.GetTouch(0).position.y > Screen.height / 2 && gameObject.name.Equals("Player2"))
                                {
                                    Vector2 moup = Input.GetTouch(0).position;
                                    handleJumping(moup);
                                    m_requestJump = false;
                                }
                            }
                        }
                    }
                    else {
                        if (Input.GetTouch(0).position.y < Screen.height / 2 && gameObject.name.Equals("Player")) {
                            Vector2 moup = Input.GetTouch(0).position;
                            handleJumping(moup);
                            m_requestJump = false;
                        }
                        if (Input.GetTouch(0).position.y < Screen.height - Screen.height / 8)
                        {
                            if (Input.GetTouch(0).position.y > Screen.height / 2 && gameObject.name.Equals("Player2"))
                            {
                                Vector2 moup = Input.GetTouch(0).position;
                                handleJumping(moup);
                                m_requestJump = false;
                            }
                        }
                    }
                        break;
                    // With two fingers, each touch is tested against both halves, so both runners
                    // can jump in the same frame.
                    case 2:
                        if (maxNomJumps > 1) {
                            if (Input.GetTouch(0).phase == TouchPhase.Began) {
                                if (Input.GetTouch(0).position.y < Screen.height / 2 && gameObject.name.Equals("Player")) {
                                    Vector2 moup = Input.GetTouch(0).position;
                                    handleJumping(moup);
                                    m_requestJump = false;
                                }
                            }
                            if (Input.GetTouch(0).phase == TouchPhase.Began)
                            {
                                if (Input.GetTouch(0).position.y < Screen.height - Screen.height / 8) {
                                    if (Input.GetTouch(0).position.y > Screen.height / 2 && gameObject.name.Equals("Player2"))
                                    {
                                        Vector2 moup = Input.GetTouch(0).position;
                                        handleJumping(moup);
                                        m_requestJump = false;
                                    }
                                }
                            }
                            if (Input.GetTouch(1).phase == TouchPhase.Began)
                            {
                                if (Input.GetTouch(1).position.y < Screen.height - Screen.height / 8)
                                {
                                    if (Input.GetTouch(1).position.y > Screen.height / 2 && gameObject.name.Equals("Player2"))
                                    {
                                        Vector2 moup = Input.GetTouch(1).position;
                                        handleJumping(moup);
                                        m_requestJump = false;
                                    }
                                }
                            }
                            if (Input.GetTouch(1).phase == TouchPhase.Began)
                            {
                                if (Input.GetTouch(1).position.y < Screen.height / 2 && gameObject.name.Equals("Player"))
                                {
                                    Vector2 moup = Input.GetTouch(1).position;
                                    handleJumping(moup);
                                    m_requestJump = false;
                                }
                            }
                        }
                        else {
                            if (Input.GetTouch(0).position.y < Screen.height / 2 && gameObject.name.Equals("Player"))
                            {
                                Vector2 moup = Input.GetTouch(0).position;
                                handleJumping(moup);
                                m_requestJump = false;
                            }
                            if (Input.GetTouch(0).position.y < Screen.height - Screen.height / 8)
                            {
                                if (Input.GetTouch(0).position.y > Screen.height / 2 && gameObject.name.Equals("Player2"))
                                {
                                    Vector2 moup = Input.GetTouch(0).position;
                                    handleJumping(moup);
                                    m_requestJump = false;
                                }
                            }
                            if (Input.GetTouch(1).position.y < Screen.height - Screen.height / 8)
                            {
                                if (Input.GetTouch(1).position.y > Screen.height / 2 && gameObject.name.Equals("Player2"))
                                {
                                    Vector2 moup = Input.GetTouch(1).position;
                                    handleJumping(moup);
                                    m_requestJump = false;
                                }
                            }
                            if (Input.GetTouch(1).position.y < Screen.height / 2 && gameObject.name.Equals("Player"))
                            {
                                Vector2 moup = Input.GetTouch(1).position;
                                handleJumping(moup);
                                m_requestJump = false;
                            }
                        }
                        break;
                }
            }
            // Forced jumps run after the tap input and only outside IDLE.
            if (dsadd) {
                Qiangzhitiaoyue();
                dsadd = false;
            }
            if (JiaochenJump) {
                Vector2 moup = Input.mousePosition;
                handleJumping(moup);
                JiaochenJump = false;
            }
        }
    }

    /// <summary>
    /// Fires every assigned gun along its own forward direction; empty slots are skipped.
    /// </summary>
    private void fireWeapon() {
        for (int i = 0; i < guns.Length; i++) {
            SimpleGun g = guns[i];
            if (g) {
                g.fire(g.transform.position, g.transform.forward);
            }
        }
    }

    /// <summary>
    /// Forced jump with height 8 that skips the winjump, ground and cooldown checks of
    /// handleJumping. Afterwards, in Level-1 and JINBI the height resets to 2 + tiaoyueli * 0.1, so
    /// tiaoyueli 5 gives 2.5; this step differs from the 0.04 used elsewhere.
    /// </summary>
    private void Qiangzhitiaoyue() {
        jumpHeight = 8;
        m_verticalSpeed = calculateJumpVerticalSpeed(jumpHeight)* fisfangjump;
        m_jumpCooldownTime = jumpCooldownTime;
        m_animation["jump"].normalizedTime = 0;
        m_jumping = true;

        RunnerManager.playerJump(m_jumpIndex, transform.position);
        m_state = State.JUMP;
        m_jumpIndex++;
        // The jump sound plays only when an object tagged audios exists and its source is not
        // muted.
        if (GameObject.FindGameObjectWithTag("audios") != null) {
            if (!GameObject.FindGameObjectWithTag("audios").GetComponent<AudioSource>().mute) {
                GetComponent<AudioSource>().PlayOneShot(Audioyinyue.instence.jump4, 2);
            }
        }
        if (SceneManager.GetActiveScene().name.Equals("Level-1") || SceneManager.GetActiveScene().name.Equals("JINBI")) {
            jumpHeight = 2;
            jumpHeight += PlayerPrefs.GetInt("tiaoyueli") * 0.1f;
            if (PlayerPrefs.GetInt("tiaoyueli") >= 10) {
                maxNomJumps = 2;
            }
        }
    }

    /// <summary>
    /// Public forced jump of 2.4 * fisfangjump that also opens an air jump. maxNomJumps becomes 3
    /// with tiaoyueli &gt;= 10, else 2, and m_jumpIndex = maxNomJumps - 1 allows exactly one more
    /// tap jump before landing. The height then resets to (2 + tiaoyueli * 0.04) * fisfangjump,
    /// which is 2.2 for tiaoyueli 5 and fisfangjump 1.
    /// </summary>
    public void Tiaoyuezhixing() {
        jumpHeight = 2.4f* fisfangjump;
        m_verticalSpeed = calculateJumpVerticalSpeed(jumpHeight)* fisfangjump;
        m_animation["jump"].normalizedTime = 0;
        m_jumpCooldownTime = jumpCooldownTime;
        m_jumping = true;

        RunnerManager.playerJump(m_jumpIndex, transform.position);
        m_state = State.JUMP;
        if (PlayerPrefs.GetInt("tiaoyueli") >= 10) {
            maxNomJumps = 2;
            maxNomJumps++;
        }
        else {
            maxNomJumps = 1;
            maxNomJumps++;
        }
        m_jumpIndex = maxNomJumps - 1;
        jumpHeight = 2;
        jumpHeight += PlayerPrefs.GetInt("tiaoyueli") * 0.04f;
        jumpHeight = jumpHeight * fisfangjump;
    }

    /// <summary>
    /// Jumps to a height given by the caller. Setting m_jumpIndex = maxNomJumps - 1 allows one more
    /// air jump only when maxNomJumps is above 1, because index 0 fails the mid-air test. In the
    /// reset height, only the base 2 is multiplied by fisfangjump.
    /// </summary>
    public void Tanhuangtiaoyue(float JumpHightTH) {
        jumpHeight = JumpHightTH;
        m_verticalSpeed = calculateJumpVerticalSpeed(jumpHeight) * fisfangjump;
        m_animation["jump"].normalizedTime = 0;
        m_jumpCooldownTime = jumpCooldownTime;
        m_jumping = true;

        RunnerManager.playerJump(m_jumpIndex, transform.position);
        m_state = State.JUMP;
        m_jumpIndex = maxNomJumps - 1;
        jumpHeight = 2* fisfangjump;
        jumpHeight += PlayerPrefs.GetInt("tiaoyueli") * 0.04f;
    }

    /// <summary>
    /// Jumps with the current jumpHeight, leaving the index and the height unchanged.
    /// </summary>
    public void Tiaoyuezhixing2() {
        m_animation["jump"].normalizedTime = 0;
        m_verticalSpeed = calculateJumpVerticalSpeed(jumpHeight) * fisfangjump;
        m_jumpCooldownTime = jumpCooldownTime;
        m_jumping = true;
        RunnerManager.playerJump(m_jumpIndex, transform.position);
        m_state = State.JUMP;
    }

    /// <summary>
    /// Tap jump gated by winjump, then by ground contact or a free mid-air slot, then by an expired
    /// cooldown. The tap circle appears at moup, converted to canvas-local coordinates. It is green
    /// in single-player, JUMP and JINBI; in two-player Level-1 it is red for Player and blue for
    /// the other runner.
    /// </summary>
    private void handleJumping(Vector2 moup) {
        if (winjump) {
            if (isOnGround() || (m_jumpIndex > 0 && m_jumpIndex < maxNomJumps)) {
                if (m_jumpCooldownTime < 0) {
                    m_verticalSpeed = calculateJumpVerticalSpeed(jumpHeight) * fisfangjump;
                    m_animation["jump"].normalizedTime = 0;
                    m_jumpCooldownTime = jumpCooldownTime;
                    m_jumping = true;

                    RunnerManager.playerJump(m_jumpIndex, transform.position);
                    m_state = State.JUMP;
                    m_jumpIndex++;
                    // This is always true here because the state was just set to JUMP, so Play
                    // receives false.
                    inside = m_state == State.JUMP;
                    Color color = Color.red;
                    if (inside) {

                        tapCircle.gameObject.SetActive(true);

                        Vector2 localpos;
                        if (SceneManager.GetActiveScene().name.Equals("Level-1")) {
                            if (!GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[1].gameObject.activeSelf) {
                                color = Color.green;
                                RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, moup, canvas.worldCamera, out localpos);
                                tapCircle.transform.localPosition = localpos;
                                tapCircle.Play(color, !inside);
                            } else if (gameObject.name.Equals("Player")) {
                                color = Color.red;
                                RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, moup, canvas.worldCamera, out localpos);
                                tapCircle.transform.localPosition = localpos;
                                tapCircle.Play(color, !inside);
                            } else {
                                color = Color.blue;
                                RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, moup, canvas.worldCamera, out localpos);
                                tapCircle.transform.localPosition = localpos;
                                tapCircle.Play(color, !inside);
                            }
                        } else if (SceneManager.GetActiveScene().name.Equals("JUMP")) {
                            color = Color.green;
                            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, moup, canvas.worldCamera, out localpos);
                            tapCircle.transform.localPosition = localpos;
                            tapCircle.Play(color, !inside);
                        } else if (SceneManager.GetActiveScene().name.Equals("JINBI")) {
                            color = Color.green;
                            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, moup, canvas.worldCamera, out localpos);
                            tapCircle.transform.localPosition = localpos;
                            tapCircle.Play(color, !inside);
                        }
                    }

                    if (GameObject.FindGameObjectWithTag("audios") != null) {
                        if (!GameObject.FindGameObjectWithTag("audios").GetComponent<AudioSource>().mute) {
                            GetComponent<AudioSource>().PlayOneShot(Audioyinyue.instence.jump4, 2);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// v = sqrt(2 * h * g); with gravity 20 and height 2 that is sqrt(80), about 8.94 per second
    /// against gravity.
    /// </summary>
    private float calculateJumpVerticalSpeed(float height) {
        return Mathf.Sqrt(2 * height * gravity);
    }

    private void handleRun(float dt) {
        if (m_characterController) {
            move(transform.forward.normalized * moveSpeed, dt);
        }
    }

    /// <summary>
    /// Builds this frame's displacement from forward motion, vertical speed and m_horz, scaled by
    /// dt. Move runs only while the object tagged Player has an enabled CharacterController, so
    /// disabling that controller also freezes Player2. A failed lookup is swallowed, which skips
    /// both the move and the collision-flag update for that frame.
    /// </summary>
    private void move(Vector3 motion, float dt) {
        Vector3 verticalDisplacement = motion + new Vector3(0, m_verticalSpeed, 0);
        verticalDisplacement = verticalDisplacement + new Vector3(m_horz, 0, 0);
        verticalDisplacement *= dt;
        if (m_characterController) {
            try {
                if (GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController>().enabled)
                    m_collisionFlags = m_characterController.Move(verticalDisplacement);

            } catch {
            }
        }
    }

    /// <summary>
    /// On the ground the speed is reset to a small push toward the ground (-gravity * dt), which
    /// keeps the next Move reporting contact. In the air gravity accumulates, so gravity 20 at 60
    /// fps changes the speed by about 0.33 each frame. The ground particles play only while
    /// grounded.
    /// </summary>
    private void applyGravity() {
        if (isOnGround()) {
            m_verticalSpeed = -gravity * Time.deltaTime;
            try {
                par.Play();
            } catch {
            }
        } else {
            m_verticalSpeed -= gravity * Time.deltaTime;
            try {
                par.Stop();
            } catch {
            }
        }
    }

    /// <summary>
    /// Reads the flags from the last Move; before any Move they are empty, so the runner counts as
    /// airborne.
    /// </summary>
    private bool isOnGround() {
        if (gravity > 0) {
            return (m_collisionFlags & CollisionFlags.Below) != 0;
        }
        return (m_collisionFlags & CollisionFlags.Above) != 0;
    }

    /// <summary>
    /// In Level-1 or JINBI, touching a collider tagged ci passes this runner to the hit object's
    /// NewDaici.siwanmg.
    /// </summary>
    public void OnControllerColliderHit(ControllerColliderHit hit) {
        if ((SceneManager.GetActiveScene().name.Equals("Level-1") && hit.collider.tag.Equals("ci")) || (SceneManager.GetActiveScene().name.Equals("JINBI") && hit.collider.tag.Equals("ci"))) {
            hit.gameObject.GetComponent<NewDaici>().siwanmg(gameObject);
        }
    }
}
