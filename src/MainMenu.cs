/*
 * Drives a Unity main menu in two ways. An immediate-mode GUI path in OnGUI2 draws a
 * play/more/sound screen and a stage grid whose unlocked buttons load scenes by build index. A
 * second path uses GenericWindow panels, a static skip flag and a static level counter to go
 * straight into gameplay after the scene reloads. Persistent state lives in PlayerPrefs under the
 * keys sound, Stageenables, Progress and Steering, and Awake loads the first two into fields.
 * nextLevel raises Progress and checkLocks turns it into lock sprites. steeringToggled swaps
 * between a wheel and on-screen buttons and records the choice.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

#region All usefull 
#pragma warning disable 
#endregion
//------------------------++CLASS++--------------------------
public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start rather than Awake, so no other object's Awake can count on it. Another
    /// object's Start may also run before it is set, since Unity does not order Start calls between
    /// objects.
    /// </summary>
    public static MainMenu instance;

    /// <summary>
    /// Full-screen background drawn first in OnGUI2, under both the main view and the
    /// stage-selection view.
    /// </summary>
    public Texture2D BGtexture;
    public Texture2D BGStagetexture;
    public Texture2D BGStagetexture2;
    /// <summary>
    /// Badge drawn at a fixed offset under each stage button that is shown unlocked; every badge is
    /// 210 by 81 reference units.
    /// </summary>
    public Texture2D unLockedtexture;
    /// <summary>
    /// The play, more-games and sound buttons pass empty text, so the images in these styles are
    /// all that shows.
    /// </summary>
    public GUIStyle plybtnstyle;
    public GUIStyle MoreGamebtnstyle;
    public GUIStyle SoundBtnstyle;
    /// <summary>
    /// Stage styles come in pairs. The unlocked one goes on a button that loads a scene; the locked
    /// one goes on a button in the same rectangle whose click handler is empty.
    /// </summary>
    public GUIStyle STG1unloackstyle;
    public GUIStyle STG2unloackstyle;
    public GUIStyle STG3unloackstyle;
    public GUIStyle STG4unloackstyle;
    public GUIStyle STG5unloackstyle;
    public GUIStyle STG6unloackstyle;
    public GUIStyle STG7unloackstyle;
    public GUIStyle STG8unloackstyle;
    public GUIStyle STG9unloackstyle;
    public GUIStyle STG10unloackstyle;
    public GUIStyle STG11unloackstyle;
    public GUIStyle STG12unloackstyle;
    public GUIStyle STG2loackstyle;
    public GUIStyle STG3loackstyle;
    public GUIStyle STG4loackstyle;
    public GUIStyle STG5loackstyle;
    public GUIStyle STG6loackstyle;
    public GUIStyle STG7loackstyle;
    public GUIStyle STG8loackstyle;
    public GUIStyle STG9loackstyle;
    public GUIStyle STG10loackstyle;
    public GUIStyle STG11loackstyle;
    public GUIStyle STG12loackstyle;

    /// <summary>
    /// Drawn instead of SoundBtnstyle while sound is off, in the same rectangle, so that one spot
    /// acts as a two-state toggle.
    /// </summary>
    public GUIStyle SoundBtnstyle2;
    public GUIStyle BackButtonstyle;
    /// <summary>
    /// Played with PlayClipAtPoint at this object's position, which uses a temporary source, so the
    /// click does not interrupt the music on this object's AudioSource.
    /// </summary>
    public AudioClip Buttonclicksound;
    /// <summary>
    /// Mirrors the "sound" preference (1 on, 0 off). It gates every click sound and is rewritten
    /// together with the preference whenever the toggle is pressed.
    /// </summary>
    public bool sound;
    /// <summary>
    /// Chooses which OnGUI2 view draws: false gives the main buttons, true gives the stage grid
    /// with its back button.
    /// </summary>
    public bool stageselection;
    /// <summary>
    /// Per-axis ratio from the 2048 by 1536 reference layout to the real screen, rebuilt at the
    /// start of each OnGUI2 pass.
    /// </summary>
    private Vector3 scale;
    /// <summary>
    /// These inspector-set coordinate pairs are meant to be subtracted from the reference width and
    /// height, like the literal offsets in OnGUI2; x3 and y3 place an extra badge in the stage-11
    /// view.
    /// </summary>
    public int x1;
    public int y1;
    public int x2;
    public int y2;
    public int x3;
    public int y3;
    public int x4;
    public int y4;
    public int x5;
    public int y5;
    public int x6;
    public int y6;
    public int x7;
    public int y7;
    public int x8;
    public int y8;
    public int x9;
    public int y9;
    public int x10;
    public int y10;
    public int x11;
    public int y11;
    public int x12;
    public int y12;
    public int x13;
    public int y13;
    public int x14;
    public int y14;
    public int x15;
    public int y15;
    public int x16;
    public int y16;
    public int x17;
    public int y17;
    public int x18;
    public int y18;
    public int x19;
    public int y19;
    public int x20;
    public int y20;
    public int x21;
    public int y21;
    public int x22;
    public int y22;
    public int x23;
    public int y23;
    public int x24;
    public int y24;
    public int x25;
    public int y25;
    public int x26;
    public int y26;
    /// <summary>
    /// Highest stage shown unlocked in OnGUI2. A value k from 2 to 11 unlocks stages 2 through k,
    /// while 0 and 1 both leave only stage 1 open, because only values of 2 and up match a branch.
    /// </summary>
    private int stageenables;
    /// <summary>
    /// Reference resolution that every OnGUI2 rectangle is written in. Changing these changes the
    /// scale and also moves every control placed as originalWid or originalHeig minus an offset.
    /// </summary>
    public float originalWid = 2048;
    public float originalHeig = 1536;

    //-----------+++info level+++----------
    #region Level info
    public static int currentLevel = 1;
    #endregion

    //---------Awake---------

    private void Awake()
    {
        // Asks Unity for 60 frames per second; some platforms override this, for example when
        // vsync is on.
        Application.targetFrameRate = 60;
        // Seeds the preference on the first run so that Start's plain GetInt("sound") reads 1
        // rather than the default 0.
        if (PlayerPrefs.HasKey("sound"))
        {
            if (PlayerPrefs.GetInt("sound") == 1)
            {
                sound = true;
            }
            else
            {
                sound = false;
            }
        }
        else
        {
            PlayerPrefs.SetInt("sound", 1);
            sound = true;

        }
        // Unlike sound, a missing Stageenables key is stored as 0 while the field starts at 1;
        // OnGUI2 draws the same grid for both values.
        if (PlayerPrefs.HasKey("Stageenables"))
        {
            stageenables = PlayerPrefs.GetInt("Stageenables");
        }
        else
        {
            PlayerPrefs.SetInt("Stageenables", 0);
            stageenables = 1;
        }
    }

    //---------------------------------
    private void showAds()
    {
    }
    //-----------------------+++++++START+++++++-------------------
    private void Start()
    {
        instance = this;
        // Re-reads the preference that Awake has already seeded, so this gives the same value
        // Awake set.
        sound = PlayerPrefs.GetInt("sound") == 1;
        stageselection = false;
        showAds();
        //-----------SKIP--------------
        if (skipMenu)
        {
            // Skip path, taken after skip(true) and a scene reload. Both menu windows are hidden
            // and the game screen is shown, with renderOnStart set before the render call.
            startMenu.render(false);
            levelSelect.render(false);
            gameScreen.renderOnStart = true;
            gameScreen.render(true);

            // The preview world is hidden, and the level player is handed the static currentLevel,
            // which survived the reload, before play() starts it.
            previewWorld.gameObject.SetActive(false);
            skipToLevel.level = currentLevel;
            skipToLevel.play();

            // Cleared after use so the next load of this scene shows the menu again unless
            // skip(true) is called again.
            skipMenu = false;
        }
        //----------------------
        if (PlayerPrefs.GetInt("Steering", 0) == 1) steeringToggled();
        // Runs on every Start, on the skip path or not, so the lock sprites always reflect the
        // stored Progress.
        checkLocks();

    }
    /// <summary>
    /// Walks the direct children of locks in hierarchy order. For the first Progress+1 of them it
    /// swaps in the sprite at the same index of lockImages; later children keep whatever sprite the
    /// scene gave them.
    /// </summary>
    void checkLocks()
    {
        // Progress is the highest completed level written by nextLevel. With no key it reads 0, so
        // the first child still gets lockImages[0].
        int progress = PlayerPrefs.GetInt("Progress", 0);
        int count = 0;
        foreach (Transform lockImage in locks)
        {
            // Example: Progress 2 gives children 0, 1 and 2 new sprites. lockImages then needs at
            // least three entries, or as many as there are children if there are fewer, and each
            // of those children needs an Image component.
            if (count <= progress)
            {
                lockImage.GetComponent<Image>().sprite = lockImages[count];
            }
            count++;

        }
    }
    //---------------------------------

    void OnGUI2()
    {
        // Screen size is an int but originalWid is a float, so the division keeps fractions. For
        // example, 1024 by 768 gives 0.5 on both axes, so the play button's x of 1194 lands at
        // screen x 597.
        scale.x = Screen.width / originalWid;
        scale.y = Screen.height / originalHeig;
        // A z scale of 1 keeps the matrix invertible, which IMGUI needs to map the mouse back into
        // reference coordinates so clicks hit the scaled buttons.
        scale.z = 1;
        // The previous matrix is saved here and restored at the end, so later GUI code in the same
        // frame draws unscaled.
        var svMat = GUI.matrix;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

        // Drawn before any button so the buttons sit on top, since IMGUI paints in call order.
        GUI.DrawTexture(new Rect(0, 0, originalWid, originalHeig), BGtexture);

        if (stageselection == false)
        {
            // Play button, 823 by 303, anchored from the bottom-right at 1194, 870 in reference
            // units.
            if (GUI.Button(new Rect(originalWid - 854, originalHeig - 666, 823, 303), "", plybtnstyle))
            {
                if (sound == true)
                {
                    AudioSource.PlayClipAtPoint(Buttonclicksound, transform.position);
                }
                stageselection = true;
            }
            // More-games sits directly below play at y 1167 with the same size; it calls showAds
            // and plays the click.
            if (GUI.Button(new Rect(originalWid - 854, originalHeig - 369, 823, 303), "", MoreGamebtnstyle))
            {
                showAds();
                if (sound == true)
                {
                    AudioSource.PlayClipAtPoint(Buttonclicksound, transform.position);
                }
            }
            // Only one of the two sound buttons is drawn each pass, picked by the current state.
            if (sound == true)
            {
                if (GUI.Button(new Rect(10, originalHeig - 208, 141, 181), string.Empty, SoundBtnstyle))
                {
                    if (sound == true)
                    {
                        AudioSource.PlayClipAtPoint(Buttonclicksound, transform.position);
                    }
                    // The click plays first, while sound is still true. Then the state, the
                    // preference and the music on this object's AudioSource all switch off, so the
                    // object needs an AudioSource component.
                    sound = false;
                    PlayerPrefs.SetInt("sound", 0);
                    GetComponent<AudioSource>().Pause();

                }
            }
            else if (GUI.Button(new Rect(10, originalHeig - 208, 141, 181), string.Empty, SoundBtnstyle2))
            {
                // sound is set before the click check, so turning sound on always plays the click.
                sound = true;
                GetComponent<AudioSource>().Play();
                if (sound == true)
                {
                    AudioSource.PlayClipAtPoint(Buttonclicksound, transform.position);
                }
                PlayerPrefs.SetInt("sound", 1);
            }
        }

        // Not an else: when play was pressed above, the field is already true and this block draws
        // in that same pass.
        if (stageselection == true)
        {
            // Two layered backdrops. The first is 2063 by 1546, slightly larger than the reference
            // size, so it runs past the right and bottom edges by a few units.
            GUI.DrawTexture(new Rect(0, 0, 2063, 1546), BGStagetexture2);
            GUI.DrawTexture(new Rect(124, 179, 1801, 1271), BGStagetexture);
            // Stage 1 is always drawn unlocked and loads scene 1, whatever stageenables holds.
            if (GUI.Button(new Rect(originalWid - 1767, originalHeig - 1127, 154, 219), string.Empty, STG1unloackstyle))
            {
                Application.LoadLevel(1);
            }
            // Stage 1's badge sits at 252, 583, just left of and below its button's top-left
            // corner at 281, 409.
            GUI.DrawTexture(new Rect(originalWid - 1796, originalHeig - 953, 210, 81), unLockedtexture);
            // Each stage block k from 2 to 11 repeats one pattern. If stageenables exceeds k, the
            // block is drawn disabled; if it equals k, the block draws unlocked buttons for stages
            // 2 through k; otherwise it draws the locked button for stage k. GUI.enabled is then
            // reset to true.
            if (stageenables > 2)
            {
                // Trace with stageenables 4: blocks 2 and 3 draw their locked buttons disabled.
                // Block 4 then draws enabled unlocked buttons 2, 3 and 4 over the same rectangles,
                // and these get the clicks because disabled controls do not react. Blocks 5 to 11
                // draw enabled locked buttons whose clicks do nothing.
                GUI.enabled = false;
            }
            if (stageenables == 2)
            {
                if (GUI.Button(new Rect(originalWid - 1503, originalHeig - 1127, 154, 219), string.Empty, STG2unloackstyle))
                {
                    Application.LoadLevel(2);
                }
                GUI.DrawTexture(new Rect(originalWid - 1535, originalHeig - 953, 210, 81), unLockedtexture);
            }
            else
            {
                // Locked button with an empty handler, so a click has no effect beyond the button
                // taking the event.
                if (GUI.Button(new Rect(originalWid - 1503, originalHeig - 1127, 154, 219), string.Empty, STG2loackstyle))
                {
                }
            }
            // Resetting here stops one block's disabled state from carrying into the next block.
            GUI.enabled = true;
            if (stageenables > 3)
            {
                GUI.enabled = false;
            }
            if (stageenables == 3)
            {
                if (GUI.Button(new Rect(originalWid - 1503, originalHeig - 1127, 154, 219), string.Empty, STG2unloackstyle))
                {
                    Application.LoadLevel(2);
                }
                if (GUI.Button(new Rect(originalWid - 1241, originalHeig - 1127, 154, 219), string.Empty, STG3unloackstyle))
                {
                    Application.LoadLevel(3);
                }
                GUI.DrawTexture(new Rect(originalWid - 1534, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 1267, originalHeig - 953, 210, 81), unLockedtexture);
            }
            else
            {
                if (GUI.Button(new Rect(originalWid - 1241, originalHeig - 1127, 154, 219), string.Empty, STG3loackstyle))
                {
                }
            }
            GUI.enabled = true;
            if (stageenables > 4)
            {
                GUI.enabled = false;
            }
            if (stageenables == 4)
            {

                if (GUI.Button(new Rect(originalWid - 1503, originalHeig - 1127, 154, 219), string.Empty, STG2unloackstyle))
                {
                    Application.LoadLevel(2);
                }
                if (GUI.Button(new Rect(originalWid - 1241, originalHeig - 1127, 154, 219), string.Empty, STG3unloackstyle))
                {
                    Application.LoadLevel(3);
                }
                if (GUI.Button(new Rect(originalWid - 969, originalHeig - 1127, 154, 219), string.Empty, STG4unloackstyle))
                {
                    Application.LoadLevel(4);
                }


                GUI.DrawTexture(new Rect(originalWid - 1534, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 1267, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 995, originalHeig - 953, 210, 81), unLockedtexture);
            }
            else
            {
                if (GUI.Button(new Rect(originalWid - 969, originalHeig - 1127, 154, 219), string.Empty, STG4loackstyle))
                {
                }
            }
            GUI.enabled = true;
            if (stageenables > 5)
            {
                GUI.enabled = false;
            }
            if (stageenables == 5)
            {
                if (GUI.Button(new Rect(originalWid - 1503, originalHeig - 1127, 154, 219), string.Empty, STG2unloackstyle))
                {
                    Application.LoadLevel(2);
                }
                if (GUI.Button(new Rect(originalWid - 1241, originalHeig - 1127, 154, 219), string.Empty, STG3unloackstyle))
                {
                    Application.LoadLevel(3);
                }
                if (GUI.Button(new Rect(originalWid - 969, originalHeig - 1127, 154, 219), string.Empty, STG4unloackstyle))
                {
                    Application.LoadLevel(4);
                }
                if (GUI.Button(new Rect(originalWid - 697, originalHeig - 1127, 154, 219), string.Empty, STG5unloackstyle))
                {
                    Application.LoadLevel(5);
                }



                GUI.DrawTexture(new Rect(originalWid - 1534, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 1267, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 995, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 725, originalHeig - 953, 210, 81), unLockedtexture);
            }
            else
            {
                if (GUI.Button(new Rect(originalWid - 697, originalHeig - 1127, 154, 219), string.Empty, STG5loackstyle))
                {
                }
            }
            GUI.enabled = true;
            if (stageenables > 6)
            {
                GUI.enabled = false;
            }
            if (stageenables == 6)
            {

                if (GUI.Button(new Rect(originalWid - 1503, originalHeig - 1127, 154, 219), string.Empty, STG2unloackstyle))
                {
                    Application.LoadLevel(2);
                }
                if (GUI.Button(new Rect(originalWid - 1241, originalHeig - 1127, 154, 219), string.Empty, STG3unloackstyle))
                {
                    Application.LoadLevel(3);
                }
                if (GUI.Button(new Rect(originalWid - 969, originalHeig - 1127, 154, 219), string.Empty, STG4unloackstyle))
                {
                    Application.LoadLevel(4);
                }
                if (GUI.Button(new Rect(originalWid - 697, originalHeig - 1127, 154, 219), string.Empty, STG5unloackstyle))
                {
                    Application.LoadLevel(5);
                }
                if (GUI.Button(new Rect(originalWid - 439, originalHeig - 1127, 154, 219), string.Empty, STG6unloackstyle))
                {
                    Application.LoadLevel(6);
                }



                GUI.DrawTexture(new Rect(originalWid - 1534, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 1267, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 995, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 725, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 463, originalHeig - 953, 210, 81), unLockedtexture);
            }
            else
            {
                if (GUI.Button(new Rect(originalWid - 439, originalHeig - 1127, 154, 219), string.Empty, STG6loackstyle))
                {
                }
            }
            GUI.enabled = true;
            if (stageenables > 7)
            {
                GUI.enabled = false;
            }
            if (stageenables == 7)
            {

                if (GUI.Button(new Rect(originalWid - 1503, originalHeig - 1127, 154, 219), string.Empty, STG2unloackstyle))
                {
                    Application.LoadLevel(2);
                }
                if (GUI.Button(new Rect(originalWid - 1241, originalHeig - 1127, 154, 219), string.Empty, STG3unloackstyle))
                {
                    Application.LoadLevel(3);
                }
                if (GUI.Button(new Rect(originalWid - 969, originalHeig - 1127, 154, 219), string.Empty, STG4unloackstyle))
                {
                    Application.LoadLevel(4);
                }
                if (GUI.Button(new Rect(originalWid - 697, originalHeig - 1127, 154, 219), string.Empty, STG5unloackstyle))
                {
                    Application.LoadLevel(5);
                }
                if (GUI.Button(new Rect(originalWid - 439, originalHeig - 1127, 154, 219), string.Empty, STG6unloackstyle))
                {
                    Application.LoadLevel(6);
                }
                // From stage 7 on, buttons sit on a second row at y 950, with badges at y 1126;
                // the first row has buttons at y 409 and badges at y 583.
                if (GUI.Button(new Rect(originalWid - 1637, originalHeig - 586, 154, 219), string.Empty, STG7unloackstyle))
                {
                    Application.LoadLevel(7);
                }



                GUI.DrawTexture(new Rect(originalWid - 1534, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 1267, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 995, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 725, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 463, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 1666, originalHeig - 410, 210, 81), unLockedtexture);
            }
            else
            {
                if (GUI.Button(new Rect(originalWid - 1637, originalHeig - 586, 154, 219), string.Empty, STG7loackstyle))
                {
                }
            }
            GUI.enabled = true;
            if (stageenables > 8)
            {
                GUI.enabled = false;
            }
            if (stageenables == 8)
            {

                if (GUI.Button(new Rect(originalWid - 1503, originalHeig - 1127, 154, 219), string.Empty, STG2unloackstyle))
                {
                    Application.LoadLevel(2);
                }
                if (GUI.Button(new Rect(originalWid - 1241, originalHeig - 1127, 154, 219), string.Empty, STG3unloackstyle))
                {
                    Application.LoadLevel(3);
                }
                if (GUI.Button(new Rect(originalWid - 969, originalHeig - 1127, 154, 219), string.Empty, STG4unloackstyle))
                {
                    Application.LoadLevel(4);
                }
                if (GUI.Button(new Rect(originalWid - 697, originalHeig - 1127, 154, 219), string.Empty, STG5unloackstyle))
                {
                    Application.LoadLevel(5);
                }
                if (GUI.Button(new Rect(originalWid - 439, originalHeig - 1127, 154, 219), string.Empty, STG6unloackstyle))
                {
                    Application.LoadLevel(6);
                }
                if (GUI.Button(new Rect(originalWid - 1637, originalHeig - 586, 154, 219), string.Empty, STG7unloackstyle))
                {
                    Application.LoadLevel(7);
                }
                // Stage 8's button is 226 tall rather than 219, and its locked counterpart uses
                // the same size.
                if (GUI.Button(new Rect(originalWid - 1380, originalHeig - 586, 154, 226), string.Empty, STG8unloackstyle))
                {
                    Application.LoadLevel(8);
                }



                GUI.DrawTexture(new Rect(originalWid - 1534, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 1267, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 995, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 725, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 463, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 1666, originalHeig - 410, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 1411, originalHeig - 410, 210, 81), unLockedtexture);
            }
            else
            {
                if (GUI.Button(new Rect(originalWid - 1380, originalHeig - 586, 154, 226), string.Empty, STG8loackstyle))
                {
                }
            }
            GUI.enabled = true;
            if (stageenables > 9)
            {
                GUI.enabled = false;
            }
            if (stageenables == 9)
            {

                if (GUI.Button(new Rect(originalWid - 1503, originalHeig - 1127, 154, 219), string.Empty, STG2unloackstyle))
                {
                    Application.LoadLevel(2);
                }
                if (GUI.Button(new Rect(originalWid - 1241, originalHeig - 1127, 154, 219), string.Empty, STG3unloackstyle))
                {
                    Application.LoadLevel(3);
                }
                if (GUI.Button(new Rect(originalWid - 969, originalHeig - 1127, 154, 219), string.Empty, STG4unloackstyle))
                {
                    Application.LoadLevel(4);
                }
                if (GUI.Button(new Rect(originalWid - 697, originalHeig - 1127, 154, 219), string.Empty, STG5unloackstyle))
                {
                    Application.LoadLevel(5);
                }
                if (GUI.Button(new Rect(originalWid - 439, originalHeig - 1127, 154, 219), string.Empty, STG6unloackstyle))
                {
                    Application.LoadLevel(6);
                }
                if (GUI.Button(new Rect(originalWid - 1637, originalHeig - 586, 154, 219), string.Empty, STG7unloackstyle))
                {
                    Application.LoadLevel(7);
                }
                if (GUI.Button(new Rect(originalWid - 1380, originalHeig - 586, 154, 226), string.Empty, STG8unloackstyle))
                {
                    Application.LoadLevel(8);
                }
                if (GUI.Button(new Rect(originalWid - 1117, originalHeig - 586, 154, 219), string.Empty, STG9unloackstyle))
                {
                    Application.LoadLevel(9);
                }



                GUI.DrawTexture(new Rect(originalWid - 1534, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 1267, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 995, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 725, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 463, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 1666, originalHeig - 410, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 1411, originalHeig - 410, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 1148, originalHeig - 410, 210, 81), unLockedtexture);
            }
            else
            {
                if (GUI.Button(new Rect(originalWid - 1117, originalHeig - 586, 154, 219), string.Empty, STG9loackstyle))
                {
                }
            }
            GUI.enabled = true;
            if (stageenables > 10)
            {
                GUI.enabled = false;
            }
            if (stageenables == 10)
            {

                if (GUI.Button(new Rect(originalWid - 1503, originalHeig - 1127, 154, 219), string.Empty, STG2unloackstyle))
                {
                    Application.LoadLevel(2);
                }
                if (GUI.Button(new Rect(originalWid - 1241, originalHeig - 1127, 154, 219), string.Empty, STG3unloackstyle))
                {
                    Application.LoadLevel(3);
                }
                if (GUI.Button(new Rect(originalWid - 969, originalHeig - 1127, 154, 219), string.Empty, STG4unloackstyle))
                {
                    Application.LoadLevel(4);
                }
                if (GUI.Button(new Rect(originalWid - 697, originalHeig - 1127, 154, 219), string.Empty, STG5unloackstyle))
                {
                    Application.LoadLevel(5);
                }
                if (GUI.Button(new Rect(originalWid - 439, originalHeig - 1127, 154, 219), string.Empty, STG6unloackstyle))
                {
                    Application.LoadLevel(6);
                }
                if (GUI.Button(new Rect(originalWid - 1637, originalHeig - 586, 154, 219), string.Empty, STG7unloackstyle))
                {
                    Application.LoadLevel(7);
                }
                if (GUI.Button(new Rect(originalWid - 1380, originalHeig - 586, 154, 226), string.Empty, STG8unloackstyle))
                {
                    Application.LoadLevel(8);
                }
                if (GUI.Button(new Rect(originalWid - 1117, originalHeig - 586, 154, 219), string.Empty, STG9unloackstyle))
                {
                    Application.LoadLevel(9);
                }
                if (GUI.Button(new Rect(originalWid - 849, originalHeig - 586, 154, 219), string.Empty, STG10unloackstyle))
                {
                    Application.LoadLevel(10);
                }


                GUI.DrawTexture(new Rect(originalWid - 1534, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 1267, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 995, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 725, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 463, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 1666, originalHeig - 410, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 1411, originalHeig - 410, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 1148, originalHeig - 410, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 879, originalHeig - 410, 210, 81), unLockedtexture);
            }
            else
            {
                if (GUI.Button(new Rect(originalWid - 849, originalHeig - 586, 154, 219), string.Empty, STG10loackstyle))
                {
                }
            }
            GUI.enabled = true;
            // With stageenables above 11, every block from 2 to 11 is disabled and none matches,
            // so only stage 1 and the back button respond.
            if (stageenables > 11)
            {
                GUI.enabled = false;
            }
            if (stageenables == 11)
            {
                if (GUI.Button(new Rect(originalWid - 1503, originalHeig - 1127, 154, 219), string.Empty, STG2unloackstyle))
                {
                    Application.LoadLevel(2);
                }
                if (GUI.Button(new Rect(originalWid - 1241, originalHeig - 1127, 154, 219), string.Empty, STG3unloackstyle))
                {
                    Application.LoadLevel(3);
                }
                if (GUI.Button(new Rect(originalWid - 969, originalHeig - 1127, 154, 219), string.Empty, STG4unloackstyle))
                {
                    Application.LoadLevel(4);
                }
                if (GUI.Button(new Rect(originalWid - 697, originalHeig - 1127, 154, 219), string.Empty, STG5unloackstyle))
                {
                    Application.LoadLevel(5);
                }
                if (GUI.Button(new Rect(originalWid - 439, originalHeig - 1127, 154, 219), string.Empty, STG6unloackstyle))
                {
                    Application.LoadLevel(6);
                }
                if (GUI.Button(new Rect(originalWid - 1637, originalHeig - 586, 154, 219), string.Empty, STG7unloackstyle))
                {
                    Application.LoadLevel(7);
                }
                if (GUI.Button(new Rect(originalWid - 1380, originalHeig - 586, 154, 226), string.Empty, STG8unloackstyle))
                {
                    Application.LoadLevel(8);
                }
                if (GUI.Button(new Rect(originalWid - 1117, originalHeig - 586, 154, 219), string.Empty, STG9unloackstyle))
                {
                    Application.LoadLevel(9);
                }
                if (GUI.Button(new Rect(originalWid - 849, originalHeig - 586, 154, 219), string.Empty, STG10unloackstyle))
                {
                    Application.LoadLevel(10);
                }
                if (GUI.Button(new Rect(originalWid - 575, originalHeig - 586, 154, 219), string.Empty, STG11unloackstyle))
                {
                    Application.LoadLevel(11);
                }


                // This extra badge is placed from the inspector pair x3, y3; if both are 0 it
                // lands at 2048, 1536, outside the reference area.
                GUI.DrawTexture(new Rect(originalWid - x3, originalHeig - y3, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 1534, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 1267, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 995, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 725, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 463, originalHeig - 953, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 1666, originalHeig - 410, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 1411, originalHeig - 410, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 1148, originalHeig - 410, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 879, originalHeig - 410, 210, 81), unLockedtexture);
                GUI.DrawTexture(new Rect(originalWid - 604, originalHeig - 410, 210, 81), unLockedtexture);
            }
            else
            {
                if (GUI.Button(new Rect(originalWid - 575, originalHeig - 586, 154, 219), string.Empty, STG11loackstyle))
                {
                }
            }


            // Back button at 12, 35 in the top-left, 178 by 141. It is drawn after the last reset,
            // so it is always enabled, and it returns to the main view.
            if (GUI.Button(new Rect(originalWid - 2036, originalHeig - 1501, 178, 141), string.Empty, BackButtonstyle))
            {
                stageselection = false;
            }

        }
        // Puts back the matrix saved at the start of the pass.
        GUI.matrix = svMat;

    }
    //----------------------

    public void MiniGame()
    {
        // Loads build index 1, the same scene the stage-1 button loads.
        Application.LoadLevel(1);
    }
    //-----------------+++ START GAME AND LEVELS CODE +++------------
    #region game START
    public void skip(bool ans)
    {
        // Only sets the static flag. The jump itself happens in the Start of the next MainMenu
        // after a reload, which also clears the flag.
        skipMenu = ans;
    }

    /// <summary>
    /// Records the level just finished and advances the static counter. Combined with skip(true)
    /// and a reload, Start then plays the new currentLevel directly.
    /// </summary>
    public void nextLevel()
    {
        int progress = PlayerPrefs.GetInt("Progress", 0);
        print("Completed level: " + MainMenu.currentLevel);
        // Progress only rises. With Progress 3, finishing level 2 writes nothing and finishing
        // level 4 writes 4, so checkLocks later updates children 0 through 4.
        if (MainMenu.currentLevel >= progress)
        {

            PlayerPrefs.SetInt("Progress", MainMenu.currentLevel);


        }
        // The increment happens after the save, so the stored value is the completed level, not
        // the one about to be played. After the last map it stays, and that level is played again.
        if (currentLevel < maps.Length) currentLevel++;
    }

    /// <summary>
    /// Hides the start window and shows the level-select window without touching PlayerPrefs.
    /// </summary>
    public void GameStart()
    {
        startMenu.render(false);
        levelSelect.render(true);
    }

    #region player
    /// <summary>
    /// Static so it survives the scene reload that destroys this component; Start reads it and
    /// resets it.
    /// </summary>
    private static bool skipMenu;

    #endregion player
    #endregion --------------------game START---------------------

    //----------- +++toggle STEERING++ -------------------
    public void steeringToggled()
    {
        // Flips the field rather than setting it, so the call Start makes when Steering is 1 gives
        // button mode only if toggleSteering begins false.
        toggleSteering = !toggleSteering;
        if (toggleSteering)
        {
            // Button mode: the wheel object goes off, each steering UIButton and Image is enabled,
            // and the preference is stored as 1.
            wheel.gameObject.SetActive(false);
            foreach (UIButton b in buttonsSteering)
            {
                b.enabled = true;
            }
            foreach (Image img in buttonImages)
            {
                img.enabled = true;
            }
            PlayerPrefs.SetInt("Steering", 1);
        }
        else
        {
            // Wheel mode: the reverse of the branch above, storing 0 first.
            PlayerPrefs.SetInt("Steering", 0);
            wheel.gameObject.SetActive(true);
            foreach (UIButton b in buttonsSteering)
            {
                b.enabled = false;
            }
            foreach (Image img in buttonImages)
            {
                img.enabled = false;
            }
        }

    }

    /// <summary>
    /// Puts the main camera 4 units above the object named CarParkingSpot and aims it at the object
    /// named Crane.
    /// </summary>
    public void setCameraPause()
    {
        // Camera.main needs a camera tagged MainCamera, and GameObject.Find only finds active
        // objects with those exact names.
        Transform c = Camera.main.transform;
        c.position = GameObject.Find("CarParkingSpot").transform.position + new Vector3(0, 4, 0);
        // Runs after the move so the look direction is taken from the new position.
        c.LookAt(GameObject.Find("Crane").transform.position);

    }


    //---------+++---------------VARIABLE----------------------
    public GenericWindow startMenu;
    /// <summary>
    /// Windows switched by GameStart and by the skip path in Start.
    /// </summary>
    public GenericWindow levelSelect;
    public GenericWindow gameScreen;

    public Transform craneVehicle;
    public Transform camera;

    /// <summary>
    /// Only its Length is read here, as the cap for currentLevel in nextLevel; with 5 maps, for
    /// example, currentLevel stops at 5.
    /// </summary>
    public Transform[] maps;
    public Transform environment;

    /// <summary>
    /// Receives currentLevel and is started by play() when the menu is skipped.
    /// </summary>
    public PlayLevel skipToLevel;

    /// <summary>
    /// Hidden on the skip path only.
    /// </summary>
    public Transform previewWorld;
    //-------------------JOYSTCIK/STEERING-------------

    public bool toggleSteering;

    //----------+++MAPS THINGS+++------------
    public Sprite[] lockImages;
    /// <summary>
    /// Parent whose children checkLocks updates; the order of its children must match lockImages.
    /// </summary>
    public Transform locks;

    //----------MOD
    public Transform wheel;
    /// <summary>
    /// Enabled together with buttonImages in button mode and disabled in wheel mode, while wheel
    /// does the opposite.
    /// </summary>
    public UIButton[] buttonsSteering;
    public Image[] buttonImages;
}
