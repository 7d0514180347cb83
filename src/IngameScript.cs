/*
 * Runs a tap-driven pulling run in Unity, along with the menu around it. EnterGame switches the
 * camera animator to its ingame state. Once that state plays, Update runs the countdown and then
 * mainGameUpdate each frame, where clicks or taps raise speed and a decay lowers it. The run ends
 * in one of three ways: time reaching zero, meters passing the finish threshold, or a second of
 * standing still. The first two record a result through AddScore and show the end screen. ExitGame
 * then resets the run fields, saves through saveData and returns to the menu, where Update redraws
 * the high score list each frame.
 */
using UnityEngine;

public class IngameScript : MonoBehaviour {
    /// <summary>
    /// Current speed along the tractor's local z axis, in units per second. Taps add to it and
    /// mainGameUpdate decays it. It scales wheel animation, emitter rates, engine volume and tilt.
    /// </summary>
    public float speed = 0.0f;

    /// <summary>
    /// Added to speed once per click or finished touch.
    /// </summary>
    public float accelerationSpeed = 0.01f;

    /// <summary>
    /// Decay factor: above 0.1, speed loses slowDownSpeed * speed / 5 per second, which with 6 is
    /// 1.2 times speed per second.
    /// </summary>
    public float slowDownSpeed = 6f;
    
    /// <summary>
    /// True during the standing phase, when the tractor tilts with speed but does not move; it ends
    /// once speed exceeds 1.5.
    /// </summary>
    public bool burnOut = true;
    
    public ParticleEmitter wS1;
    public ParticleEmitter wS2;
    public ParticleEmitter dA;
    public ParticleEmitter eE1;
    public ParticleEmitter eE2;
    
    public GameObject a2;
    public GameObject a1;
    
    /// <summary>
    /// Seconds left in a run; ExitGame restores 120, matching the reset TimeLeft text.
    /// </summary>
    public float time = 120f;
    
    /// <summary>
    /// The countdown object is visible from 4 down to 1 and hidden for the last second; the run
    /// starts once this drops below 0.
    /// </summary>
    public float countdown = 4f;
    
    /// <summary>
    /// Latches after a touch reaches its Ended phase so one touch counts once; it is cleared
    /// whenever the first touch is in another phase or no touch exists.
    /// </summary>
    public bool touched = false;
    
    public float bigWheelSpeed = 1f;
    
    public float smallWheelSpeed = 1f;
    
    public float bremswagenWheelSpeed = 1f;
    
    public bool started = false;
    
    /// <summary>
    /// Distance driven, taken as the negated x position rounded to two decimals; the run finishes
    /// once it exceeds 402.336.
    /// </summary>
    public float meters = 0f;
    
    /// <summary>
    /// Set by EnterGame and cleared by ExitGame. Update runs game logic only while this is true and
    /// the camera animator is in its ingame state.
    /// </summary>
    public bool ingame = false;
    
    public SaveData saveData;
    
    public GameObject tractorRotation;
    
    public GameObject CountdownObject;
    
    public Animator bigWheelLeft;
    
    public Animator bigWheelRight;

    public Animator smallWheelLeft;

    public Animator smallWheelRight;

    public Animator wheel1;

    public Animator wheel2;

    public Animator wheel3;

    public Animator wheel4;

    public GUIText TimeLeft;

    public GUIText MetersTravelled;

    public GameObject ingameGUI;

    public GameObject menuGUI;

    public GameObject mainCamera;

    public GUIText Highscore1;

    public GUIText Highscore2;

    public GUIText Highscore3;

    public GUIText Highscore4;

    public GUIText Highscore5;

    public GameObject tribuehne;

    public AudioSource music;

    /// <summary>
    /// Seconds the end screen waits before a click or touch may leave it, so input from the run
    /// does not dismiss it at once.
    /// </summary>
    public float waitTime = 1f;

    /// <summary>
    /// Seconds of standing still allowed after the standing phase; at 0, mainGameUpdate ends the
    /// run without recording a score.
    /// </summary>
    public float notMoved = 1f;

    public AudioSource engineTunrOn;

    public AudioSource engineSound;

    public AudioSource metallicHit;

    /// <summary>
    /// Animated GUI elements; when gts[0].shouldAnimate turns false, the GUIText fade-in in Update
    /// can start.
    /// </summary>
    public GUIElementAnimation[] gts;

    /// <summary>
    /// Shared alpha for every object tagged GUIText. Update raises it from 0 toward 1, and
    /// EnterGame and ExitGame reset it to 0.
    /// </summary>
    public float textTransparency = 0f;

    public GameObject endscreen;

    public GUIText finished;

    public GUIText score;

    public bool showEndscreen = false;

    /// <summary>
    /// When true, Update writes 0 into all five stored score slots and clears the flag.
    /// </summary>
    public bool resetScore = false;

    public GameObject options;

    // Use this for initialization
    void Start () {
        // Speed is 0 here, so all wheel animators start stopped.
        bigWheelLeft.speed = bigWheelSpeed * speed;
        bigWheelRight.speed = bigWheelSpeed * speed;
        smallWheelLeft.speed = smallWheelSpeed * speed;
        smallWheelRight.speed = smallWheelSpeed * speed;

        wheel1.speed = bremswagenWheelSpeed * speed;
        wheel2.speed = bremswagenWheelSpeed * speed;
        wheel3.speed = bremswagenWheelSpeed * speed;
        wheel4.speed = bremswagenWheelSpeed * speed;
        GuiScaling.scaleGUI();

        // Starts in the menu with the ingame GUI and options hidden.
        ingameGUI.SetActive(false);

        options.SetActive(false);
        // Fills all five saveData.Scores entries, so AddScore can index every slot.
        saveData.LoadScore();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Starts the GUI element animations and hides all tagged GUIText; the fade-in in Update
        // brings the text back after gts[0] finishes.
        foreach (GUIElementAnimation gt in gts)
        {
            gt.shouldAnimate = true;
            textTransparency = 0f;
           
        }
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("GUIText"))
        {
            GUIText gText = go.GetComponent<GUIText>();
            Color c = gText.color;
            c.a = 0f;
            gText.color = c;
        }

        // Applies a stored quality level only if one was saved.
        if (PlayerPrefs.HasKey("Quality"))
        {
            QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("Quality"));
        }
    }

    // Update is called once per frame
    void Update () 
    {
        // Game logic runs only after EnterGame has set ingame and the camera animator has reached
        // IngameAnimation on layer 0. Until then, and in the menu, only the score list is drawn.
        if (ingame && mainCamera.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.IngameAnimation"))
        {
            if (!started)
            {
                // Countdown runs first so the check below sees the new value. The object is shown
                // only while countdown is still at least 1, so it is not reactivated after
                // Countdown hides it.
                Countdown();

                if (!CountdownObject.activeSelf && countdown >= 1)
                {
                    tribuehne.SetActive(false);
                    CountdownObject.SetActive(true);
                } 
            }
            else if (showEndscreen)
            {
                // On the end screen's first frame, stops the engine, plays the hit sound and fills
                // the result text once.
                if (!endscreen.activeSelf)
                {
                    engineSound.Stop();
                    metallicHit.Play();
                    endscreen.SetActive(true);
                    TimeLeft.text = "0.00 s";
                    // If time <= 0 the run timed out and the distance is shown. Otherwise the
                    // finish was reached and the remaining time is shown, e.g. time 37.456 gives
                    // "37.46 s left".
                    if (time <= 0)
                    {
                        finished.text = "Time ran out!";
                        score.text = (Mathf.Round(gameObject.transform.position.x*100)/100*-1) + "m";
                    }
                    else
                    {
                        finished.text = "Full Pull!";
                        score.text = (Mathf.Round(time * 100) / 100) + " s left";
                    }
                }
                // Input is ignored until waitTime counts down from 1 second; after that, a click
                // or one finished touch returns to the menu.
                if (waitTime <= 0)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        ExitGame();
                    }
                    if (Input.touchCount > 0)
                    {
                        if (Input.GetTouch(0).phase == TouchPhase.Ended && !touched)
                        {
                            ExitGame();
                            touched = true;
                        }
                        else
                        {
                            touched = false;
                        }
                    }
                    else
                    {
                        touched = false;
                    }
                }
                else
                {
                    waitTime -= Time.deltaTime;
                }

            }
            else
            {
                // Result checks come before mainGameUpdate and use meters from the previous frame.
                // Setting showEndscreen sends later frames to the end screen branch.
                if (time <= 0)
                {
                    // Distance score example: x = -123.456 gives Round(-12345.6) = -12346, then /
                    // 100 = -123.46, negated to 123.46.
                    AddScore(Mathf.Round(gameObject.transform.position.x * 100) / 100 * -1, false);
                    showEndscreen = true;
                }
                else if (meters > 402.336f)
                {
                    AddScore(Mathf.Round(time * 100) / 100, true);
                    showEndscreen = true;
                }
                else
                {
                    mainGameUpdate();
                }

            }
        }
        else
        {
            printScore();
        }

        // Fades all GUIText in at 0.5 alpha per second, so full opacity takes about two seconds
        // once gts[0] stops animating.
        if (!gts[0].shouldAnimate && textTransparency < 1f)
        {
            textTransparency += 0.5f * Time.deltaTime;
            foreach (GameObject go in GameObject.FindGameObjectsWithTag("GUIText"))
            {
                GUIText gText = go.GetComponent<GUIText>();
                Color c = gText.color;
                c.a = textTransparency;
                gText.color = c;
            }
        }

        // Overwrites the stored PlayerPrefs keys 1HS to 5HS and 1FP to 5FP with 0.
        if (resetScore)
        {
            for (int i = 0; i < 5; i++)
            {
                string slot = (i + 1).ToString();
                PlayerPrefs.SetFloat(slot + "HS", 0f);
                PlayerPrefs.SetInt(slot + "FP", 0);
                resetScore = false;
                Debug.Log("Scores resetted");
            }
        }
    }

    /// <summary>
    /// Returns from a run to the menu. It resets the run fields to their starting values, zeroes
    /// wheels and emitters, saves the high scores, and moves and fades the GUI back.
    /// </summary>
    public void ExitGame()
    {
        waitTime = 1f;
        notMoved = 1f;
        burnOut = true;
        showEndscreen = false;
        countdown = 4f;
        started = false;

        time = 120f;

        TimeLeft.text = "120.00 s";

        speed = 0f;
        gameObject.transform.position = new Vector3(0.0f, 1.302356f, 65.29059f);
        meters = 0f;
        tractorRotation.gameObject.transform.rotation = Quaternion.Euler(0f, 0f, 0f);

        bigWheelLeft.speed = 0f;
        bigWheelRight.speed = 0f;
        smallWheelLeft.speed = 0f;
        smallWheelRight.speed = 0f;

        wheel1.speed = 0f;
        wheel2.speed = 0f;
        wheel3.speed = 0f;
        wheel4.speed = 0f;

        // Speed was set to 0 above, so every emission value here is 0.
        wS1.minEmission = 40 * (speed * 20.0f) * Time.deltaTime;
        wS2.minEmission = 40 * (speed * 20.0f) * Time.deltaTime;

        wS1.maxEmission = 40 * (speed * 20.0f) * Time.deltaTime;
        wS2.maxEmission = 40 * (speed * 20.0f) * Time.deltaTime;

        eE1.minEmission = 40 * (speed * 20.0f) * Time.deltaTime;
        eE2.minEmission = 40 * (speed * 20.0f) * Time.deltaTime;

        eE1.maxEmission = 40 * (speed * 20.0f) * Time.deltaTime;
        eE2.maxEmission = 40 * (speed * 20.0f) * Time.deltaTime;

        dA.minEmission = 20 * (speed * 20.0f) * Time.deltaTime;
        dA.maxEmission = 20 * (speed * 20.0f) * Time.deltaTime;

        // Writes saveData.Scores to PlayerPrefs, including any result AddScore inserted during the
        // run.
        saveData.SaveScore();

        tribuehne.SetActive(true);
        // Clearing the Ingame parameter lets the camera animator leave its ingame state.
        mainCamera.GetComponent<Animator>().SetBool("Ingame", false);
        // Restarts each element's animation and flips its horizontal inset: an inset at x 0 moves
        // to -width, and any other x moves back to 0.
        foreach (GUIElementAnimation gt in gts)
        {
            gt.shouldAnimate = true;
            
            if (gt.t.pixelInset.x == 0)
            {
                gt.t.pixelInset = new Rect(-gt.t.pixelInset.width, gt.t.pixelInset.y, gt.t.pixelInset.width, gt.t.pixelInset.height);
            }
            else
            {
                gt.t.pixelInset = new Rect(0, gt.t.pixelInset.y, gt.t.pixelInset.width, gt.t.pixelInset.height);
            }
        }

        ingameGUI.gameObject.SetActive(false);
        menuGUI.gameObject.SetActive(true);
        ingame = false;
        textTransparency = 0f;
        // Hides all tagged GUIText again so it fades back in after gts[0] finishes animating.
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("GUIText"))
        {
            GUIText gText = go.GetComponent<GUIText>();
            Color c = gText.color;
            c.a = 0f;
            gText.color = c;
        }
    }

    /// <summary>
    /// Inserts a result into the five saveData.Scores slots, keeping full pulls above all distance
    /// results. A full pull goes into the first slot holding either a distance result or a full
    /// pull with less time left. A distance result goes into the first non-full-pull slot with a
    /// smaller distance. Ties, and results that beat no slot, are not inserted.
    /// </summary>
    public void AddScore(float score, bool fullPull)
    {
        for (int i = 0; i < 5; i++)
        {
            if (fullPull)
            {
                if (!saveData.Scores[i].fullPull)
                {
                    // Shifts from the bottom up so each entry is copied before it is overwritten,
                    // and the old fifth entry drops off. Example: [FP 30, 200, 150, 0, 0] plus a
                    // new 180 m inserts at index 2, giving [FP 30, 200, 180, 150, 0].
                    for (int v = 4; v > i; v--)
                    {
                        saveData.Scores[v] = saveData.Scores[v - 1];
                    }
                    saveData.Scores[i] = new Score(score, fullPull);
                    break;
                }
                else
                {
                    if (score > saveData.Scores[i].score)
                    {
                        for (int v = 4; v > i; v--)
                        {
                            saveData.Scores[v] = saveData.Scores[v - 1];
                        }
                        saveData.Scores[i] = new Score(score, fullPull);
                        break;
                    }
                }
            }
            else
            {
                // A distance result never displaces a full pull, so when five full pulls are
                // stored a distance result is not kept.
                if (!saveData.Scores[i].fullPull && score > saveData.Scores[i].score)
                {
                    for (int v = 4; v > i; v--)
                    {
                        saveData.Scores[v] = saveData.Scores[v - 1];
                    }
                    saveData.Scores[i] = new Score(score, fullPull);
                    break;
                }
            }



        }


    }

    /// <summary>
    /// Starts a run from the menu. It sets eE1 and eE2 emission to a fixed 60, plays the engine
    /// start sound and switches the camera animator and GUI to ingame. Countdown and run fields
    /// keep their initial values or those set by the last ExitGame.
    /// </summary>
    public void EnterGame()
    {
        textTransparency = 0f;
        eE1.minEmission = 60;
        eE2.minEmission = 60;

        eE1.maxEmission = 60;
        eE2.maxEmission = 60;

        engineTunrOn.Play();
        mainCamera.GetComponent<Animator>().SetBool("Ingame", true);
        ingameGUI.gameObject.SetActive(true);
        menuGUI.gameObject.SetActive(false);
        ingame = true;
        endscreen.SetActive(false);
    }

    /// <summary>
    /// Called every frame in the menu to write the five high score lines. Full pulls show seconds
    /// left, distances show meters, and a null slot shows 0 m.
    /// </summary>
    public void printScore()
    {
        if (saveData.Scores[0] != null)
        {
            if (saveData.Scores[0].fullPull)
            {
                Highscore1.text = "1. " + saveData.Scores[0].score + " s left";
            } else
            {
                Highscore1.text = "1. " + saveData.Scores[0].score + " m";
            }
        }
        else
        {
            Highscore1.text = "1. 0 m";
        }

        if (saveData.Scores[1] != null)
        {
            if (saveData.Scores[1].fullPull)
            {
                Highscore2.text = "2. " + saveData.Scores[1].score + " s left";

            } else
            {
                Highscore2.text = "2. " + saveData.Scores[1].score + " m";
            }
        }
        else
        {
            Highscore2.text = "2. 0 m";
        }

        if (saveData.Scores[2] != null)
        {
            if (saveData.Scores[2].fullPull)
            {
                Highscore3.text = "3. " + saveData.Scores[2].score + " s left";

            } else
            {
                Highscore3.text = "3. " + saveData.Scores[2].score + " m";
            }
        }
        else
        {
            Highscore3.text = "3. 0 m";
        }


        if (saveData.Scores[3] != null)
        {
            if (saveData.Scores[3].fullPull)
            {
                Highscore4.text = "4. " + saveData.Scores[3].score + " s left";

            } else
            {
                Highscore4.text = "4. " + saveData.Scores[3].score + " m";
            }
        }
        else
        {
            Highscore4.text = "4. 0 m";
        }

        if (saveData.Scores[4] != null)
        {
            if (saveData.Scores[4].fullPull)
            {
                Highscore5.text = "5. " + saveData.Scores[4].score + " s left";
            }else
            {
                Highscore5.text = "5. " + saveData.Scores[4].score + " m";
            }
        }
        else
        {
            Highscore5.text = "5. 0 m";
        }
    }

    /// <summary>
    /// Counts down by frame time and hides the countdown object between 1 and 0. started turns true
    /// only once countdown is below 0, because exactly 0 is caught by the first branch.
    /// </summary>
    void Countdown()
    {
        countdown -= Time.deltaTime;
        if (countdown <= 1 && countdown >= 0)
        {
            CountdownObject.SetActive(false);
        }
        else if (countdown <= 0)
        {
            started = true;
        }
    }

    /// <summary>
    /// Runs one frame of a pull. It reads taps into speed, decays speed, and drives sound,
    /// emitters, wheels and GUI text from it. It then either moves the tractor or, during the
    /// standing phase, tilts it.
    /// </summary>
    void mainGameUpdate()
    {
        if (!engineSound.isPlaying)
        {
            engineSound.Play();
        }
        

        // Volume reaches 1 at speed 3.
        engineSound.volume = speed/3;

        // Clicks and touches both add speed; a touch counts only on the frame it ends.
        if (Input.GetMouseButtonDown(0))
        {
            speed += accelerationSpeed;
        }

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended && !touched)
            {
                speed += accelerationSpeed;
                touched = true;
            }else
            {
                touched = false;
            }
        }
        else
        {
            touched = false;
        }

        // Example with defaults: speed 1 in a 0.02 s frame loses 6 * 0.2 * 0.02 = 0.024, leaving
        // 0.976. At or below 0.1, speed snaps to 0.
        if (speed > 0.1)
        {
            speed -= slowDownSpeed * (speed / 5) * Time.deltaTime;
            notMoved = 1f;
        }
        else
        {
            // The stand-still timer runs only after the standing phase, so a run cannot end this
            // way before the tractor first moves. Any frame above 0.1 refills it to 1 second.
            if (!burnOut)
                notMoved -= Time.deltaTime;
            speed = 0;
        }
        
        // Ends the run without AddScore and skips the rest of the frame.
        if (notMoved <= 0)
        {  
            ExitGame();
            return;
        }
        


        // Emission scales with speed and frame time as 20 * speed * 20 * deltaTime, e.g. speed 1
        // at 0.02 s gives 8.
        wS1.minEmission = 20 * (speed * 20.0f) * Time.deltaTime;
        wS2.minEmission = 20 * (speed * 20.0f) * Time.deltaTime;

        wS1.maxEmission = 20 * (speed * 20.0f) * Time.deltaTime;
        wS2.maxEmission = 20 * (speed * 20.0f) * Time.deltaTime;
        
        eE1.minEmission = 20 * (speed * 20.0f) * Time.deltaTime;
        eE2.minEmission = 20 * (speed * 20.0f) * Time.deltaTime;

        eE1.maxEmission = 20 * (speed * 20.0f) * Time.deltaTime;
        eE2.maxEmission = 20 * (speed * 20.0f) * Time.deltaTime;

        dA.minEmission = 10 * (speed * 20.0f) * Time.deltaTime;
        dA.maxEmission = 10 * (speed * 20.0f) * Time.deltaTime;

        bigWheelLeft.speed = bigWheelSpeed * speed;
        bigWheelRight.speed = bigWheelSpeed * speed;
        smallWheelLeft.speed = smallWheelSpeed * speed;
        smallWheelRight.speed = smallWheelSpeed * speed;

        wheel1.speed = bremswagenWheelSpeed * speed;
        wheel2.speed = bremswagenWheelSpeed * speed;
        wheel3.speed = bremswagenWheelSpeed * speed;
        wheel4.speed = bremswagenWheelSpeed * speed;

        meters = 402.336f - meters;
        // Same negated, two-decimal x distance that Update records as a score.
        meters = Mathf.Round(gameObject.transform.position.x * 100) / 100 * -1;
        MetersTravelled.text = meters.ToString();
        // Update ends the run once this reaches 0.
        time -= Time.deltaTime;
        TimeLeft.text = (Mathf.Round(time * 100) / 100).ToString();

        

        if (!burnOut)
        {
            // Moves along the tractor's local z axis by speed per second.
            gameObject.transform.Translate(0, 0, speed * Time.deltaTime);
            // eulerAngles.z reports tilts from 0 to 360, so a -22.5 degree tilt reads 337.5. Above
            // 5, the tilt eases back toward level at 10 degrees per second. Once it wraps past 360
            // to a small angle, this block stops changing it.
            if (tractorRotation.gameObject.transform.rotation.eulerAngles.z > 5f)
            {
                tractorRotation.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0,
                        tractorRotation.gameObject.transform.rotation.eulerAngles.z + 10f * Time.deltaTime));
                // Within 5 degrees of level, a1 and a2 are shown and scaled by (z - 355) / 5. For
                // example, z 357.5 gives 0.5 and a scale of (0.04, 0.05, 0.05).
                if (tractorRotation.gameObject.transform.rotation.eulerAngles.z > 355f)
                {
                    if (!a1.activeSelf)
                    {
                        a2.SetActive(true);
                        a1.SetActive(true);
                    }
                    a1.transform.localScale = new Vector3(0.08f * (5f - (360f - tractorRotation.gameObject.transform.rotation.eulerAngles.z)) * 0.2f, 0.1f * ((5f - (360f - tractorRotation.gameObject.transform.rotation.eulerAngles.z)) * 0.2f), 0.1f * ((5f - (360f - tractorRotation.gameObject.transform.rotation.eulerAngles.z)) * 0.2f));
                    a2.transform.localScale = new Vector3(0.08f * (5f - (360f - tractorRotation.gameObject.transform.rotation.eulerAngles.z)) * 0.2f, 0.1f * ((5f - (360f - tractorRotation.gameObject.transform.rotation.eulerAngles.z)) * 0.2f), 0.1f * ((5f - (360f - tractorRotation.gameObject.transform.rotation.eulerAngles.z)) * 0.2f));
                }
                else
                {
                    a1.transform.localScale = new Vector3(0.08f, 0.1f, 0.1f);
                    a2.transform.localScale = new Vector3(0.08f, 0.1f, 0.1f);
                }
            }


        }
        else
        {
            a1.SetActive(false);
            a2.SetActive(false);
            // Tilt follows speed directly: speed 1 gives -15 degrees, and leaving this phase above
            // speed 1.5 means a tilt of at least -22.5.
            tractorRotation.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, -(15f * speed)));
            if (speed > 1.5f)
            {
                burnOut = false;
            }
        }


    }
}
