/*
 * Keeps fixed pools of Spanish dialogue lines for the player and the minions and returns a random
 * line from a pool on each call. Each getter indexes its pool with Rand.GetInstance().getInt(0,
 * pool length), so that call must return values below its upper bound. A line can be added to a
 * pool with no other change, since the bound is read from the array length.
 */
using UnityEngine;

public class DialogsDB {

	private static string[] dAttackPlayer = new string[2] { "Al ataque!",
																	"Matadlos a todos"};
	private static string[] dInitPlayer = new string[2] {"Al ataque! Todos juntos",
																	 "Hoy conseguiremos la victoria."};
	private static string[] dHitPlayer = new string[2] {"Me estan atacando!",
																	"Dejad de golpearme infieles."};
	/// <summary>
	/// Public and used as it is; the \n breaks split the text over three lines.
	/// </summary>
	public static string tutorialSpell = "Parece que podemos invocar\nun proyectil para derribar\nla torre.";

	private static string[] dAffirmativeMinionResponse = new string[4] {"Si señor!",
																		"Muerte a todos!",
																		"Madre mia que pesado...",
																		"Si yo soy republicano.."};
	private static string[] dMinionResponse = new string[2] {"No se rinda señor.",
															"A por ellos!"};

	public static string getRandomPlayerAttack() {
        return dAttackPlayer[Rand.GetInstance().getInt(0, dAttackPlayer.Length)];
    }

    public static string getRandomPlayerInit() {
        return dInitPlayer[Rand.GetInstance().getInt(0, dInitPlayer.Length)];
    }
    public static string getRandomPlayerHit() {
        return dHitPlayer[Rand.GetInstance().getInt(0, dHitPlayer.Length)];
    }

    public static string getRandomMinionAffirmative() {
        return dAffirmativeMinionResponse[Rand.GetInstance().getInt(0, dAffirmativeMinionResponse.Length)];
    }
    public static string getRandomMinionResponse() {
        return dMinionResponse[Rand.GetInstance().getInt(0, dMinionResponse.Length)];
    }
}
