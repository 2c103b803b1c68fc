/*
 * Pays out a gold pickup once, guarded by taken. In a skirmish, a unit of the local side touching
 * the trigger adds the gold to the skirmish purse. Auto-picked gold pays into the saved player
 * gold when it collides with anything or when it triggers against ground. Each payout plays the
 * sound and destroys the parent after the clip's length, so the sound can finish.
 */
using UnityEngine;

public class GoldController : MonoBehaviour {

    public int gold;

    public Game2Controller controller;

    public PlayerStatusController playerStatusController;

    public bool autopick;

    public AudioSource goldAudio;


    private bool taken;

	/// <summary>
	/// Auto-picked gold touching anything through a collision is paid to the saved player gold and
	/// saved right away, once.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collision)
    {
      

        if (autopick && !taken)
        {       
            taken = true;
            Game.game.player.gold += gold;
            Game.SaveGame();
            goldAudio.volume = Game.game.soundValue;
            goldAudio.Play();
            Destroy(gameObject.transform.parent.gameObject, goldAudio.clip.length);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
       

        var hit = false;

        var playerLayer = 0;

        if(Game.game != null && Game.game.skirmish != null)
        {
            // The local side's units are on ENEMY when the player is on the right, and on PLAYER
            // otherwise.
            playerLayer = Game.game.skirmish.playerOnRight ? Layers.ENEMY : Layers.PLAYER;
        }
       
        if(Game.game != null && Game.game.skirmish != null)
        {
            if (other.gameObject.layer.Equals(playerLayer) && taken == false)
            {
                // Claiming here sets taken first, so the autopick branch below cannot pay for the
                // same touch again.
                hit = true;
                taken = true;
            }
        }
        

        if (autopick)
        {
            if (other.gameObject.layer.Equals(Layers.GROUND) && !taken)
            {               
                taken = true;
                // Unlike the collision path, this path does not call Game.SaveGame.
                Game.game.player.gold += gold;
                goldAudio.volume = Game.game.soundValue;
                goldAudio.Play();
                Destroy(gameObject.transform.parent.gameObject, goldAudio.clip.length);
            }
        }

        if(Game.game != null && Game.game.skirmish != null)
        {
            if (other.gameObject.layer.Equals(playerLayer) && hit)
            {
                Game.game.skirmish.gold += gold;
                goldAudio.volume = Game.game.soundValue;
                goldAudio.Play();
                Destroy(gameObject.transform.parent.gameObject, goldAudio.clip.length);
            }
        }
        
    }
}
