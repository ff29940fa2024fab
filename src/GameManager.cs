/*
 * Sets up a level scene from MenuStart.game_lv and then tracks kills against that level's goal.
 * Awake sets the static goal count, weapon lock, target type and enemy type, spawns the level's
 * prefabs and destroys scene objects the level does not use. Start then zeroes the per-scene
 * counters. During play, AddScore lowers game_pass_cnt only for kills that match the current
 * target type. Reborn and Regenrate respawn a Canon five seconds later at a stored position, and
 * GameOver switches the scene's GameUI to mode 1.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Points added up by AddScore since Start reset it to zero.
    /// </summary>
    public int Score;
    /// <summary>
    /// Rises on every AddScore call, whether or not the kill counts toward the level goal.
    /// </summary>
    public int Killed;
    public GameObject starDestroyer1;
    public GameObject starDestroyer2;
    public GameObject sun;
    public GameObject planet1;
    public GameObject planet2;
    public GameObject planet3;
    public GameObject blackhole1;
    public GameObject blackhole2;
    public GameObject blackhole3;
    public GameObject Canon;
    public GameObject DeathStar;
    public GameObject DeathPlane;
    public GameObject mship;
    public Rigidbody clone;
    /// <summary>
    /// Written by Reborn and read by Regenrate five seconds later, so a second Reborn call inside
    /// that window moves both pending respawns to the newer position.
    /// </summary>
    private Vector3 rebornPosition;
    /// <summary>
    /// Qualifying kills still needed. Awake overwrites it for every level, and AddScore decrements
    /// it without a floor, so extra kills push it below zero. Being static, it outlives the scene
    /// instance.
    /// </summary>
    public static int game_pass_cnt = 5;
    /// <summary>
    /// Codes that AddScore compares with target_type. Any value other than STARD, CANON or DSTAR
    /// falls to the branch where every kill counts.
    /// </summary>
    public static int TARGET_TIE = 1;
    public static int TARGET_STARD = 2;
    public static int TARGET_CANON = 3;
    public static int TARGET_DSTAR = 4;
    /// <summary>
    /// Set per level in Awake and not read anywhere in this class.
    /// </summary>
    public static bool weapon_lock = false;
    public static int target_type = TARGET_TIE;
    public static int enemy_type = 0;

    /// <summary>
    /// Runs before any Start, so the statics are set before other objects start. Destroy removes
    /// the referenced scene objects at the end of the frame.
    /// </summary>
    void Awake()
    {
        // Levels 1 and 2 build the same scene and differ only in the goal, 5 against 8.
        if (MenuStart.game_lv == 1)
        {
            game_pass_cnt = 5;
            weapon_lock = false;
            target_type = TARGET_TIE;
            enemy_type = 0;
            Destroy(blackhole1);
            Destroy(blackhole2);
            Destroy(blackhole3);
            Destroy(DeathStar);

        }
        else if (MenuStart.game_lv == 2)
        {
            game_pass_cnt = 8;
            weapon_lock = false;
            target_type = TARGET_TIE;
            enemy_type = 0;
            Destroy(blackhole1);
            Destroy(blackhole2);
            Destroy(blackhole3);
            Destroy(DeathStar);
        }
        else if (MenuStart.game_lv == 3)
        {
            // With a goal of 1, a single qualifying destroyer kill brings the count to 0.
            game_pass_cnt = 1;
            weapon_lock = false;
            target_type = TARGET_STARD;
            enemy_type = 0;
            Instantiate(starDestroyer1, new Vector3(-1500f, 0, -3324f), Quaternion.identity);
            Destroy(blackhole1);
            Destroy(blackhole2);
            Destroy(blackhole3);
            Destroy(DeathStar);
        }

        else if (MenuStart.game_lv == 4)
        {
            game_pass_cnt = 6;
            weapon_lock = false;
            target_type = TARGET_TIE;
            enemy_type = 0;
            Instantiate(mship, new Vector3(-1499f, -258, -5194f), Quaternion.identity);
            Destroy(sun);
            Destroy(planet1);
            Destroy(planet2);
            Destroy(planet3);
            Destroy(DeathStar);
        }

        else if (MenuStart.game_lv == 5)
        {
            game_pass_cnt = 8;
            weapon_lock = false;
            target_type = TARGET_TIE;
            enemy_type = 0;
            Instantiate(mship, new Vector3(1500, -250, -51944f), Quaternion.identity);
            Destroy(sun);
            Destroy(planet1);
            Destroy(planet2);
            Destroy(planet3);
            Destroy(blackhole1);
            Destroy(blackhole2);
            Destroy(blackhole3);
            Destroy(DeathStar);
        }

        else if (MenuStart.game_lv == 6)
        {
            game_pass_cnt = 1;
            // Level 6 keeps the sun but moves it, and keeps blackhole3.
            weapon_lock = true;
            target_type = TARGET_STARD;
            enemy_type = 0;
            Instantiate(mship, new Vector3(0, -250, -5194f), Quaternion.identity);
            sun.transform.position = new Vector3(3236f, -1663f, -8194f);
            Instantiate(starDestroyer2, new Vector3(1587f, 0, -9000f), Quaternion.identity);
            Destroy(planet1);
            Destroy(planet2);
            Destroy(planet3);
            Destroy(blackhole1);
            Destroy(blackhole2);
            Destroy(DeathStar);
        }
        else if (MenuStart.game_lv == 7)
        {
            game_pass_cnt = 2;
            weapon_lock = false;
            // Levels 7, 9 and 13 each spawn three Canon copies and count only Canon kills. Their
            // goals are 2, 4 and 5.
            target_type = TARGET_CANON;
            enemy_type = 0;
            Destroy(sun);
            Destroy(planet1);
            Destroy(planet2);
            Destroy(planet3);
            Destroy(blackhole2);
            Destroy(blackhole3);
            Destroy(DeathStar);
            Instantiate(Canon, new Vector3(-301, -70, -5278f), Quaternion.identity);
            Instantiate(Canon, new Vector3(-579, -70, -6100f), Quaternion.identity);
            Instantiate(Canon, new Vector3(230, -70, -5237), Quaternion.identity);

        }
        else if (MenuStart.game_lv == 8)
        {
            game_pass_cnt = 16;
            weapon_lock = false;
            target_type = TARGET_TIE;
            enemy_type = 0;
            Instantiate(mship, new Vector3(-1499f, -258, -5194f), Quaternion.identity);
            Instantiate(starDestroyer2, new Vector3(1587f, 0, -9000f), Quaternion.identity);
            Destroy(blackhole1);
            Destroy(blackhole2);
            Destroy(blackhole3);
            Destroy(DeathStar);


        }
        else if (MenuStart.game_lv == 9)
        {
            game_pass_cnt = 4;
            weapon_lock = false;
            target_type = TARGET_CANON;
            enemy_type = 0;

            Destroy(sun);
            Destroy(planet1);
            Destroy(planet2);
            Destroy(planet3);
            Destroy(blackhole2);
            Destroy(blackhole3);
            Destroy(DeathStar);
            Instantiate(Canon, new Vector3(-301, -70, -5278f), Quaternion.identity);
            Instantiate(Canon, new Vector3(-579, -70, -6100f), Quaternion.identity);
            Instantiate(Canon, new Vector3(230, -70, -5237), Quaternion.identity);

        }
        else if (MenuStart.game_lv == 10)
        {
            game_pass_cnt = 8;
            weapon_lock = false;
            target_type = TARGET_TIE;
            // Levels 10, 12 and 15 use enemy_type 2, and levels 11 and 14 use 3. Every other level
            // uses 0.
            enemy_type = 2;
            Destroy(sun);
            Instantiate(starDestroyer2, new Vector3(1587f, 0, -9000f), Quaternion.identity);
            Destroy(planet1);
            Destroy(planet2);
            Destroy(planet3);
            Destroy(blackhole1);
            Destroy(blackhole2);
            Destroy(blackhole3);
            Destroy(DeathStar);

        }
        else if (MenuStart.game_lv == 11)
        {
            game_pass_cnt = 4;
            weapon_lock = false;
            // Levels 11 and 14 keep DeathStar and spawn DeathPlane. Only kills named "DeathStar
            // Flighter(Clone)" count.
            target_type = TARGET_DSTAR;
            enemy_type = 3;
            Instantiate(starDestroyer1, new Vector3(-1500f, 0, -3324f), Quaternion.identity);
            Destroy(sun);
            Destroy(planet1);
            Destroy(planet2);
            Destroy(planet3);
            Destroy(blackhole1);
            Destroy(blackhole2);
            Destroy(blackhole3);
            Instantiate(DeathPlane, new Vector3(-6570f, -70, -4056f), Quaternion.identity);

        }

        else if (MenuStart.game_lv == 12)
        {
            game_pass_cnt = 8;
            weapon_lock = true;
            target_type = TARGET_TIE;
            enemy_type = 2;
            Instantiate(mship, new Vector3(1500, -250, -5194f), Quaternion.identity);
            Destroy(sun);
            Destroy(planet1);
            Destroy(planet2);
            Destroy(planet3);
            Destroy(DeathStar);

        }
        else if (MenuStart.game_lv == 13)
        {
            game_pass_cnt = 5;
            weapon_lock = true;
            target_type = TARGET_CANON;
            enemy_type = 0;
            Instantiate(mship, new Vector3(1500, -250, -7194f), Quaternion.identity);
            Destroy(sun);
            Destroy(planet1);
            Destroy(planet2);
            Destroy(planet3);
            Destroy(blackhole2);
            Destroy(blackhole3);
            Destroy(DeathStar);
            Instantiate(Canon, new Vector3(-301, -70, -5278f), Quaternion.identity);
            Instantiate(Canon, new Vector3(-579, -70, -6100f), Quaternion.identity);
            Instantiate(Canon, new Vector3(230, -70, -5237), Quaternion.identity);

        }
        else if (MenuStart.game_lv == 14)
        {
            game_pass_cnt = 7;
            weapon_lock = true;
            target_type = TARGET_DSTAR;
            enemy_type = 3;
            Destroy(sun);
            Destroy(planet1);
            Destroy(planet2);
            Destroy(planet3);
            Destroy(blackhole1);
            Destroy(blackhole2);
            Destroy(blackhole3);
            Instantiate(DeathPlane, new Vector3(-6570f, -70, -4056f), Quaternion.identity);
           
        }

        else if (MenuStart.game_lv == 15)
        {
            game_pass_cnt = 9;
            weapon_lock = false;
            target_type = TARGET_TIE;
            enemy_type = 2;
            Instantiate(mship, new Vector3(1500, -250, -7194f), Quaternion.identity);
            Destroy(sun);
            Destroy(planet1);
            Destroy(planet2);
            Destroy(planet3);
            Destroy(DeathStar);

        }

        else if (MenuStart.game_lv == 16)
        {
            game_pass_cnt = 22;
            weapon_lock = false;
            target_type = TARGET_TIE;
            enemy_type = 0;
            Instantiate(mship, new Vector3(-1499f, -258, -5194f), Quaternion.identity);
            Destroy(sun);
            Destroy(planet1);
            Destroy(planet2);
            Destroy(planet3);
        }
        else if (MenuStart.game_lv == 17)
        {
            game_pass_cnt = 25;
            weapon_lock = false;
            target_type = TARGET_TIE;
            enemy_type = 0;
            Instantiate(starDestroyer1, new Vector3(-1500f, 0, -3324f), Quaternion.identity);
            // The return value of Instantiate is discarded, so this destroys the object the field
            // refers to, not the copy made on the line above.
            Destroy(starDestroyer1);
            Destroy(blackhole1);
            Destroy(blackhole2);
            Destroy(blackhole3);
        }

        else if (MenuStart.game_lv == 18)
        {
            game_pass_cnt = 25;
            weapon_lock = true;
            target_type = TARGET_TIE;
            enemy_type = 0;
            Instantiate(mship, new Vector3(-1499f, -258, -5194f), Quaternion.identity);
            Instantiate(starDestroyer2, new Vector3(1587f, 0, -9000f), Quaternion.identity);
            Destroy(blackhole1);
            Destroy(blackhole2);
            Destroy(blackhole3);


        }

        else
        {
            // Any other level sets only the goal, so weapon_lock, target_type and enemy_type keep
            // whatever values the previous level left in the statics.
            game_pass_cnt = 35;
        }

    }

    /// <summary>
    /// Clears counters that the inspector may have set, once Awake has configured the level.
    /// </summary>
    void Start()
    {
        Score = 0;
        Killed = 0;


    }

    void Update()
    {

    }

    /// <summary>
    /// Score and Killed always rise, while the goal drops only for matching kills. Example: in
    /// level 3 (STARD, goal 1), "startDestroyer1(Clone)" takes the goal to 0, but any other name
    /// leaves it at 1 while Score and Killed still rise.
    /// </summary>
    public void AddScore(int score, string name)
    {
        Score += score;
        Killed++;

        if (target_type == TARGET_STARD)
        {
            // The comparison is exact and case-sensitive. Unity appends "(Clone)" to instantiated
            // copies, so scene objects that were never instantiated do not match. A null name
            // throws here.
            if (name.Equals("startDestroyer(Clone)") || name.Equals("startDestroyer2(Clone)") || name.Equals("startDestroyer1(Clone)"))
            {
                game_pass_cnt--;
            }

        }
        else if (target_type == TARGET_CANON)
        {
            if (name.Equals("Canon(Clone)"))
            {
                game_pass_cnt--;
            }
        }
        else if (target_type == TARGET_DSTAR)
        {
            if (name.Equals("DeathStar Flighter(Clone)"))
            {
                game_pass_cnt--;
            }
        }
        else
        {
            // The TARGET_TIE branch counts every kill, whatever the name.
            game_pass_cnt--;
        }

    }
    /// <summary>
    /// The position is copied now because Vector3 is a struct, so Regenrate no longer needs newobj
    /// when it fires.
    /// </summary>
    public void Reborn(GameObject newobj)
    {
        rebornPosition = newobj.transform.position;

        // Invoke looks the method up by this string, so renaming Regenrate without updating the
        // string stops the respawn without any compile error.
        Invoke("Regenrate", 5f);
    }
    public void Regenrate()
    {
        // Always spawns a Canon, whatever kind of object was passed to Reborn.
        Instantiate(Canon, rebornPosition, Quaternion.identity);
    }

    public void GameOver()
    {
        // Searches the loaded scene for a GameUI. If none exists the result is null and the check
        // below skips the mode change.
        GameUI mainUI = (GameUI)FindObjectOfType(typeof(GameUI));

        if (mainUI) {
            mainUI.Mode = 1;
        }

    }

}
