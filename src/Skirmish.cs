/*
 * Describes a skirmish match between two players, with its settings and the reward for winning.
 * CalculateReward derives the reward from player2's level.
 */
using UnityEngine;

public class Skirmish {
    
    public Player player1;

    public Player player2;

    public bool playerOnRight;

    public bool enemyKingDead;

    public long timeKingDead;

    public class Reward{
        public int exp;

        public int gold;

    }

    public Reward reward;

    public int gold;

    public bool isTutorial;

    /// <summary>
    /// A world and stage of -1 mean no value has been set.
    /// </summary>
    public int world= -1;
    public int stage= -1;
    public float frecuencySpawn = 10;

    /// <summary>
    /// Creates the Reward up front so the getters never see a null reward.
    /// </summary>
    public Skirmish (){
        reward = new Reward();
    }

    public int GetGoldReward(){
        return reward.gold;
    }

    public int GetExpReward(){
        return reward.exp;
    }

    /// <summary>
    /// player2 must be set first. Example: level 3 gives 150 gold and 300 experience.
    /// </summary>
    public void CalculateReward () {
        reward.gold = player2.level * 50;
        reward.exp = player2.level * 100;
    }

    public float GetFrecuencySpawn () {
        return frecuencySpawn;
    }

}
