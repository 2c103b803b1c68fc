/*
 * Keeps a set of tracked GameObjects (minions and buildings) and answers spatial queries about
 * them on behalf of one querying minion: the nearest target ahead, the nearest block to stop at or
 * climb, and random picks within a radius. Every query walks the same list and skips null entries,
 * which also covers destroyed Unity objects; Add, Contains and GetList remove those entries. Sizes
 * come from EntityController scaleX/scaleY, with GetScale swapping them for blocks lying on a side
 * and GetOriginBlock shifting the position by half the width. Results come back as Telemetry
 * records, or null when nothing qualifies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ListMinionsFound{
	/// <summary>
	/// Shared by every query; can hold null or destroyed entries until Contains or GetList prunes
	/// them.
	/// </summary>
	private List<GameObject> list = new List<GameObject>();

	public ListMinionsFound () {
	}

	/// <summary>
	/// Considers only targets with a BuildingController, of either side, that lie to the right of
	/// the minion and less than 13 units away horizontally. A later candidate replaces the current
	/// one only if it is at least as close horizontally and also stands higher, so the nearest
	/// block does not always win.
	/// </summary>
	public Telemetry GetCloseBlock(GameObject minion) {
		float minDistance = float.MaxValue;
		float maxHeight = float.MinValue;
		Telemetry telemetry = null;

		foreach (GameObject target in list) {
			if(target != null && target.GetComponent<BuildingController> () != null) {
				float scaleMinion = minion.GetComponent<EntityController>().scaleX;
				Vector2 objScale = GetScale(target);

				float objX = target.transform.position.x;
				// Top row of the block, counted from its position.
				float objY = target.transform.position.y + GetScale(target).y - 1;

				// Horizontal gap between edges: an origin at 5 with width 2 and a minion at 2 with
				// scaleX 1 give |3 - 1.5| = 1.5.
				float x = Mathf.Abs(Mathf.Abs(GetOriginBlock(target).x - minion.transform.position.x) - (objScale.x + scaleMinion) / 2);
				float y = Mathf.Abs((minion.transform.position.y) - Mathf.Round(objY) + 0.5f);
				// Zero or negative when the minion stands no higher than the block's top row,
				// which the filter below requires.
				float yDistance = minion.transform.position.y - target.transform.position.y - GetScale(target).y + 1;

				//Primero los x y despues los y
				if(Mathf.Approximately(x, minDistance) || x < minDistance) {
					if(x < 13) {
						if(maxHeight < target.transform.position.y && y > 0 && yDistance <= 0) {
							if(target.transform.position.x > minion.transform.position.x) {
								minDistance = x;
								maxHeight = target.transform.position.y;
								telemetry = new Telemetry();
								telemetry.obj = target;
								telemetry.isBuilding = true;
								telemetry.distanceX = x;
								telemetry.distanceY = y;
								telemetry.position = new Vector3(objX, target.transform.position.y, 0f);
							}
						}
					}
				}
			}
		}

		return telemetry;
	}

	private Vector2 GetOriginBlock(GameObject obj) {
		Vector2 position = obj.transform.position;
		Vector2 scale = GetScale(obj);

		// Shifts x by half the width and y down by half a unit: position (4, 2) with width 2 gives
		// (5, 1.5).
		return new Vector2(position.x + scale.x / 2, position.y - 0.5f);
	}

	/// <summary>
	/// rotation.z is a quaternion component, not an angle: sin(angle / 2). Twice its square is 0
	/// upright, 1 on a side (90 or 270 degrees) and 2 upside down; only on a side are width and
	/// height swapped.
	/// </summary>
	private Vector2 GetScale(GameObject obj) {
		// Needs an EntityController even on buildings; the scales it holds are taken as unrotated.
		EntityController controller = obj.GetComponent<EntityController>();
		if(Mathf.Round(2 * obj.transform.rotation.z * obj.transform.rotation.z) == 1) {
			return new Vector2(controller.scaleY, controller.scaleX);
		}
		return new Vector2(controller.scaleX, controller.scaleY);
	}

	/// <summary>
	/// Returns (smallest horizontal distance, floor difference) over living targets that are not
	/// buildings of the other side; with no match it returns (float.MaxValue, 0).
	/// </summary>
	public Vector2 GetDistanceCloser(GameObject minion) {
		bool isEnemy = minion.GetComponent<EntityController> ().isEnemy;
		float minDistance = float.MaxValue;
		float floor = 0;

		foreach (GameObject target in list) {
			if(target != null) {
				if(!target.layer.Equals(Layers.DIED)) {
					if(!IsBuildingGameObject(target, isEnemy)) {
						// Uses the minion's own y, so the distance is just the horizontal offset
						// |dx|.
						Vector2 pos = new Vector2(target.transform.position.x, minion.transform.position.y);
						float distance = Vector2.Distance(pos, minion.transform.position);
						// Compares absolute heights, so the sign reflects distance from zero
						// rather than up or down.
						float mfloor = Mathf.Abs(minion.transform.position.y) - Mathf.Abs(target.transform.position.y);
	
						if(distance < minDistance) {
							minDistance = distance;
							floor = mfloor;
						}
					}
				}
			}
		}

		return new Vector2(minDistance, floor);
	}

	/// <summary>
	/// Like GetDistanceCloserMinionBlock, but measures only targets to the right of the minion and
	/// adds edgeMargin to minion distances as well.
	/// </summary>
	private Telemetry GetDistanceCloserMinionBlockPlayer(GameObject minion, bool higher){
		bool isEnemy = minion.GetComponent<EntityController> ().isEnemy;
		Telemetry objReturn = null;
		float minDistance = float.MaxValue;
		float minDistanceY = float.MinValue;
		float edgeMargin = 0.15f;

		Vector2 posMinion = minion.GetComponent<EntityController>().origin.position;
		Vector2 scaleMinion = new Vector2(minion.GetComponent<EntityController> ().scaleX, minion.GetComponent<EntityController> ().scaleY);

		foreach (GameObject target in list) {
			if(target != null) {
				if(!target.layer.Equals(Layers.DIED)) {
					if(!IsBuildingGameObject(target, isEnemy)) {
						Vector2 posTarget = Vector2.zero;
						if(target.GetComponent<EntityController>() != null && target.GetComponent<EntityController>().origin != null){
							posTarget = target.GetComponent<EntityController>().origin.position;
						}
						Vector2 scaleTarget = new Vector2(target.GetComponent<EntityController> ().scaleX, target.GetComponent<EntityController> ().scaleY);

						float distance = 0;
						if(posMinion.x < posTarget.x){
							distance = (posTarget.x - scaleTarget.x/2) - (posMinion.x + scaleMinion.x / 2);
						}
						distance += edgeMargin;

						float distY = Mathf.Abs(posTarget.y - posMinion.y);

						if(distance < minDistance && distance > 0 && distY < minion.GetComponent<EntityController>().scaleY) {
							minDistance = distance;
							minDistanceY = distY;
							objReturn = new Telemetry();
							objReturn.distanceX = minDistance;
							objReturn.distanceY = minDistanceY;
							objReturn.obj = target;
							objReturn.scale = new Vector2(target.GetComponent<EntityController> ().scaleX, target.GetComponent<EntityController> ().scaleY);
						}
					} else {
						Vector2 scale = GetScale (target);
						Vector2 origin = GetOriginBlock (target);

						float distX = 0f;
						if(posMinion.x < origin.x) {
							distX = (origin.x - scale.x/2) - (posMinion.x + scaleMinion.x / 2) + edgeMargin;
						}
						float distY = origin.y - posMinion.y;

						if(!higher) {
							if(distX < minDistance && distX > 0 && distY > 0 && distY < minion.GetComponent<EntityController>().scaleY + 0.1f) {
								minDistance = distX;
								minDistanceY = distY;
								objReturn = new Telemetry();
								objReturn.distanceX = minDistance;
								objReturn.distanceY = minDistanceY;
								objReturn.obj = target;
								objReturn.scale = scale;
								objReturn.position = new Vector3(origin.x, origin.y + scale.y, 0f);
							}
						} else {
							if(distX > 0 && minDistanceY < distY && distY > 0 && distX <= minDistance) {
								minDistance = distX;
								minDistanceY = distY;
								objReturn = new Telemetry();
								objReturn.distanceX = minDistance;
								objReturn.distanceY = minDistanceY;
								objReturn.obj = target;
								objReturn.scale = scale;
								objReturn.position = new Vector3(origin.x, origin.y + scale.y, 0f);
							}
						}
					}
				}
			}
		}

		return objReturn;
	}

	/// <summary>
	/// Finds the closest obstacle ahead among living minions and blocks; both kinds share
	/// minDistance, so the result is the nearest of either. With higher set, blocks are instead
	/// chosen by rising height, as described below.
	/// </summary>
	public Telemetry GetDistanceCloserMinionBlock(GameObject minion, bool higher=false) {
		bool isEnemy = minion.GetComponent<EntityController> ().isEnemy;
		Telemetry objReturn = null;
		float minDistance = float.MaxValue;
		float minDistanceY = float.MinValue;
		float edgeMargin = 0.15f;

		Vector2 posMinion = minion.GetComponent<EntityController>().origin.position;
		Vector2 scaleMinion = new Vector2(minion.GetComponent<EntityController> ().scaleX, minion.GetComponent<EntityController> ().scaleY);

		foreach (GameObject target in list) {
			if(target != null) {
				// Requires an EntityController up front, since both branches read its scales.
				if(!target.layer.Equals(Layers.DIED) && target.GetComponent<EntityController>() != null) {
					if(!IsBuildingGameObject(target, isEnemy)) {
						Vector2 posTarget = Vector2.zero;
						if(target.GetComponent<EntityController>() != null && target.GetComponent<EntityController>().origin != null){
							posTarget = target.GetComponent<EntityController>().origin.position;
						}
						Vector2 scaleTarget = new Vector2(target.GetComponent<EntityController> ().scaleX, target.GetComponent<EntityController> ().scaleY);

						float distance = 0;
						if(posMinion.x < posTarget.x){
							// Gap from the minion's right edge to the target's left edge, plus
							// half the minion's width, so it is measured from the minion's centre:
							// minion at 0, target at 3, both width 1 gives 2 + 0.5 = 2.5.
							distance = (posTarget.x - scaleTarget.x/2) - (posMinion.x + scaleMinion.x / 2);
							distance += scaleMinion.x / 2;
						} 
						
						// Enemy minions face left, so this replaces the value with the gap to the
						// target's right edge; a target on the wrong side yields zero or a
						// negative value and is dropped by the distance > 0 test.
						if(minion.GetComponent<EntityController> ().isEnemy) {
							distance = (posMinion.x - scaleMinion.x / 2) - (posTarget.x + scaleTarget.x/2);
							distance += scaleMinion.x / 2;
						}

						float distY = Mathf.Abs(posTarget.y - posMinion.y);

						// Only targets within one minion height vertically count.
						if(distance < minDistance && distance > 0 && distY < minion.GetComponent<EntityController>().scaleY) {
							minDistance = distance;
							minDistanceY = distY;
							objReturn = new Telemetry();
							objReturn.distanceX = minDistance;
							objReturn.distanceY = minDistanceY;
							objReturn.obj = target;
							objReturn.scale = new Vector2(target.GetComponent<EntityController> ().scaleX, target.GetComponent<EntityController> ().scaleY);
						}
					} else {
						Vector2 scale = GetScale (target);
						Vector2 origin = GetOriginBlock (target);

						float distX = 0f;
						// Gap from the facing edge to the block's near edge plus edgeMargin; a
						// block behind the minion leaves distX at 0 and fails the distX > 0 test.
						if(!isEnemy && posMinion.x < origin.x) {
							distX = (origin.x - scale.x/2) - (posMinion.x + scaleMinion.x / 2) + edgeMargin;
						} else if(isEnemy && posMinion.x > origin.x) {
							distX = (posMinion.x - scaleMinion.x / 2) - (origin.x + scale.x/2) + edgeMargin;
						}
						// Positive only when the block's base lies above the minion's origin.
						float distY = origin.y - posMinion.y;

						if(!higher) {
							// Nearest block whose base is above the minion by less than its height
							// plus 0.1, that is, a step it walks into.
							if(distX < minDistance && distX > 0 && distY > 0 && distY < minion.GetComponent<EntityController>().scaleY + 0.1f) {
								minDistance = distX;
								minDistanceY = distY;
								objReturn = new Telemetry();
								objReturn.distanceX = minDistance;
								objReturn.distanceY = minDistanceY;
								objReturn.obj = target;
								objReturn.scale = scale;
								// Top of the block: position y 2 and height 1 give 1.5 + 1 = 2.5.
								objReturn.position = new Vector3(origin.x, origin.y + scale.y, 0f);
							}
						} else {
							// Accepts a block only if it is both higher and no farther than the
							// current choice, so a nearer but lower block seen later is rejected
							// and the result can depend on list order.
							if(distX > 0 && minDistanceY < distY && distY > 0 && distX <= minDistance) {
								minDistance = distX;
								minDistanceY = distY;
								objReturn = new Telemetry();
								objReturn.distanceX = minDistance;
								objReturn.distanceY = minDistanceY;
								objReturn.obj = target;
								objReturn.scale = scale;
								objReturn.position = new Vector3(origin.x, origin.y + scale.y, 0f);
							}
						}
					}
				}
			}
		}

		return objReturn;
	}

	/// <summary>
	/// Returns the nearest living target ahead in the facing direction, skipping buildings of the
	/// other side; distanceY is the absolute height difference.
	/// </summary>
	public Telemetry GetDistanceCloserMinion(GameObject minion) {
		bool isEnemy = minion.GetComponent<EntityController> ().isEnemy;
		Telemetry objReturn = null;
		float minDistance = float.MaxValue;
		float floor = 0;

		foreach (GameObject target in list) {
			if(target != null) {
				if(!target.layer.Equals(Layers.DIED) && target.GetComponent<EntityController>() != null) {
					if(!IsBuildingGameObject(target, isEnemy)) {
						Vector2 posMinion = minion.GetComponent<EntityController>().origin.position;
						Vector2 posTarget = target.GetComponent<EntityController>().origin.position;

						float x = posMinion.x - posTarget.x;

						if(!minion.GetComponent<EntityController>().isEnemy) {
							// Non-enemy minions face right, so the sign is flipped: minion at 2
							// and target at 5 give 2 - 5 = -3, then 3; targets behind stay
							// negative and are skipped.
							x = x * -1;
						}

						float mfloor = Mathf.Abs(posTarget.y - posMinion.y);
	
						// Strict comparison, so on a tie the earlier list entry is kept.
						if(x < minDistance && x > 0) {
							minDistance = x;
							floor = mfloor;
							objReturn = new Telemetry();
							objReturn.distanceX = minDistance;
							objReturn.distanceY = floor;
							objReturn.obj = target;
						}
					}
				}
			}
		}

		return objReturn;
	}

	public Telemetry GetDistanceCloser2(GameObject minion) {
		bool isEnemy = minion.GetComponent<EntityController> ().isEnemy;
		float mindist = float.MaxValue;
		Telemetry obj = new Telemetry ();

		foreach (GameObject target in list) {
			if(target != null) {
				if(!target.layer.Equals(Layers.DIED)) {
					float scaleX = 0f;
					if(IsBuildingGameObject(target, isEnemy)) {
						scaleX = target.transform.localScale.x / 2;
					}
					Vector2 pos = new Vector2(target.transform.position.x - scaleX, minion.transform.position.y);
					float distance = Vector2.Distance(pos, minion.transform.position);

					if(distance < mindist) {
						mindist = distance;
					}
				}
			}
		}

		return new Telemetry ();
	}

	/// <summary>
	/// True only for a building whose isEnemy differs from the minion's, that is, one belonging to
	/// the other side.
	/// </summary>
	protected bool IsBuildingGameObject(GameObject target, bool isEnemy) {
		return target.GetComponent<BuildingController>() != null && target.GetComponent<BuildingController>().isEnemy == !isEnemy;
	}

	/// <summary>
	/// Counts every non-null entry within radius, including dead ones and buildings; the upper
	/// bound of getInt is exclusive, so the index stays in range.
	/// </summary>
	public GameObject GetRandomMinion(float radius, GameObject minion) {
		List<GameObject> listRandom = new List<GameObject>();

		foreach (GameObject target in list) {
			if(target != null) {
				if(Vector2.Distance(minion.transform.position, target.transform.position) <= radius) {
					listRandom.Add(target);
				}
			}
		}

		return listRandom.Count > 0 ? listRandom[Rand.GetInstance().getInt(0, listRandom.Count)] : null;
	}

	public GameObject GetRandomMinionHurt(float radius, GameObject minion) {
		List<GameObject> listRandom = new List<GameObject>();

		foreach (GameObject target in list) {
			if(target != null) {
				EntityController targetController = target.GetComponent<EntityController>();
				// Hurt means life below maxLife; entries without an EntityController are left out.
				if(Vector2.Distance(minion.transform.position, target.transform.position) <= radius && targetController != null && targetController.Entity.life < targetController.Entity.maxLife) {
					listRandom.Add(target);
				}
			}
		}
		
		return listRandom.Count > 0 ? listRandom[Rand.GetInstance().getInt(0, listRandom.Count)] : null;
	}

	public List<GameObject> GetList() {
		// Walks backwards so RemoveAt does not shift entries that have not been checked yet.
		for (int i = list.Count - 1; i >= 0; --i) {
			if(list [i] == null) {
				list.RemoveAt (i);
            }
		}

		// Returns the live list itself, so changes made by a caller affect every later query.
		return list;
	}

	//Devuelve true cuando no hay enemigos en territorio enemigo
	public bool IsEnemyFound() {
		// An empty list also returns true.
		foreach (GameObject target in list) {
			if(target != null) {
				if(!target.layer.Equals(Layers.DIED)) {
					return false;
				}
			}
		}

		return true;
	}

	public void Remove(GameObject obj) {
		list.Remove (obj);
	}

	public void Add(GameObject obj) {
		// Contains prunes null entries first, so the list is cleaned before the append.
		if (!Contains (obj)) {
			list.Add (obj);
		}
	}

	/// <summary>
	/// Rebuilds the list without null entries while searching; matching uses Equals.
	/// </summary>
	public bool Contains(GameObject obj) {
		bool contains = false;
		List<GameObject> j = new List<GameObject>();

		foreach(GameObject target in list) {
			if(target != null) {
				if(target.Equals(obj)) {
					contains = true;
				}
				j.Add(target);
			}
		}

		// Pruned in place, so a list handed out by GetList stays this set.
		list.Clear();
		list.AddRange(j);

		return contains;
	}

	/// <summary>
	/// Result record; each query fills only some fields: isBuilding only in GetCloseBlock, position
	/// and scale only for blocks or block queries.
	/// </summary>
	public class Telemetry {
		public GameObject obj;
		public float distanceX;
		public float distanceY;
		public bool isBuilding;
		public Vector3 position;
		public Vector2 scale;

		public Telemetry() {
		}

		public override string ToString ()
		{
			// A Telemetry without an object prints as "null".
			if(obj != null) {
				string v = "telemetry: " + obj.name;
				v += ", x: " + distanceX;
				v += ", y: " + distanceY;
				v += ", Scale: " + scale;
				return v;
			} else {
				return "null";
			}
		}

		/// <summary>
		/// Checks the presence of a BuildingController, whatever side the building is on.
		/// </summary>
		public bool IsBlock() {
			return obj != null && obj.GetComponent<BuildingController> () != null;
		}
	}
}
