/*
 * Rewards the player with score and healing when this enemy dies to a player, then hands off to
 * the base death handling. Start caches the player so OnDead can heal it without searching again.
 */
using UnityEngine;

public class EnemyDead : FlightOnDead {
    public bool reborn = false;
    public GameObject Canon;
    PlayerController play;
    public int ScoreAdd = 250;
    public int hpAdd = 20;

    void Start()
    {
        play = (PlayerController)FindObjectOfType(typeof(PlayerController));
    }
	// Fancy death :D
	public override void OnDead(GameObject killer)
    {
        // Rewards apply only when the killer carries a PlayerManager; a null or any other killer
        // goes straight to the base call.
        if (killer && killer.gameObject.GetComponent<PlayerManager>())
        {
		    GameManager game=(GameManager)FindObjectOfType(typeof(GameManager));
		    game.AddScore(ScoreAdd,gameObject.name);

            if (hpAdd > 0&&play)
            {
                play.GetComponent<DamageManager>().HP = play.GetComponent<DamageManager>().HP + hpAdd;

                // HP is capped at HPmax; e.g. HP 90, hpAdd 20 and HPmax 100 give 110, then 100.
                if (play.GetComponent<DamageManager>().HP > play.GetComponent<DamageManager>().HPmax)
                {
                    play.GetComponent<DamageManager>().HP = play.GetComponent<DamageManager>().HPmax;
                }
                GameUI gui = (GameUI)FindObjectOfType(typeof(GameUI));
                gui.ShowHP(hpAdd);
            }
            // GameManager is asked to rebirth this enemy only when reborn is set and Canon is
            // assigned.
            if (reborn)
            {
                if (Canon)
                {
                    game.Reborn(gameObject);
                }
            }
        }
        // Runs for every killer, rewarded or not.
        base.OnDead(killer);
	}
}
