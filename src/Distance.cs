/*
 * Tests how far apart two x positions are against thresholds; every method computes the gap the
 * same way and compares inclusively.
 */
using UnityEngine;

public class Distance {
	public Distance() {}
	
	public static bool isClose(float playerX, float enemyX, float dist) {
		float distance;
		
		// Same sign subtracts magnitudes, otherwise adds them; both give |enemyX - playerX|, e.g.
		// 5 and 2 give 3, -5 and 2 give 7.
		if ((enemyX>0 && playerX>0) || (enemyX<0 && playerX<0)) {
			distance = Mathf.Abs(enemyX) - Mathf.Abs(playerX);
			distance = Mathf.Abs(distance);
		}
		else {
			distance = Mathf.Abs(enemyX) + Mathf.Abs(playerX);
		}
		
		
		if (distance > dist) {
			return false;
		}
		else {
			return true;
		}
	}
	
	public static bool isFar(float playerX, float enemyX, float dist) {
		float distance;
		
		if ((enemyX>0 && playerX>0) || (enemyX<0 && playerX<0)) {
			distance = Mathf.Abs(enemyX) - Mathf.Abs(playerX);
			distance = Mathf.Abs(distance);
		}
		else {
			distance = Mathf.Abs(enemyX) + Mathf.Abs(playerX);
		}
		
		// At exactly dist both isClose and isFar return true.
		if (distance < dist) {
			return false;
		}
		else {
			return true;
		}
	}
	
	public static bool isBetween(float playerX, float enemyX, float dist1, float dist2) {
		float distance;
		
		if ((enemyX>0 && playerX>0) || (enemyX<0 && playerX<0)) {
			distance = Mathf.Abs(enemyX) - Mathf.Abs(playerX);
			distance = Mathf.Abs(distance);
		}
		else {
			distance = Mathf.Abs(enemyX) + Mathf.Abs(playerX);
		}
		
		
		// Both bounds are inclusive; if dist1 exceeds dist2 nothing passes.
		if (distance<dist1 || distance>dist2) {
			return false;
		}
		else {
			return true;
		}
	}
}
