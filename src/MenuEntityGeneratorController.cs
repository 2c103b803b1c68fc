/*
 * Spawns a random minion at this object's position every five seconds. Update picks a type through
 * GetRandomEntity, and Instantiate maps that type to its prefab in Minions. It then hands the
 * entity and a new Bounty to the prefab's EntityController and moves the whole hierarchy onto the
 * ENEMY layer.
 */
using UnityEngine;

public class MenuEntityGeneratorController : MonoBehaviour {

    private float time;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        time += Time.deltaTime;

        // The counter resets to 0 instead of subtracting 5, so any overshoot past five seconds is
        // dropped: at 5.02 a minion spawns and the count restarts from 0.
        if(time > 5)
        {
            Spawn spawn = new Spawn();

            spawn.entity = GetRandomEntity(Rand.GetInstance().getInt(1, 6));
            spawn.bounty = new Bounty();

            Instantiate(spawn);


            time = 0;
        }
	}

    public Entity GetRandomEntity(int i)
    {
        // Values 1 to 5 each pick one of five types, and any other value falls back to an archer.
        switch(i)
        {
            case 1:
                return new Soldier();
            case 2:
                return new Archer();
            case 3:
                return new Rogue();
            case 4:
                return new Priest();
            case 5:
                return new Knight();
            default:
                return new Archer();

        }
    }

    public GameObject Instantiate(Spawn spawn)
    {

        GameObject o = null;

        switch (spawn.entity.type)
        {
            
            case Entity.Type.ARCHER:
                o = Instantiate(Minions.archer) as GameObject;
                break;

            case Entity.Type.SOLDIER:

                o = Instantiate(Minions.soldier) as GameObject;
                break;

            case Entity.Type.KNIGHT:
                o = Instantiate(Minions.knight) as GameObject;
                break;

            case Entity.Type.PRIEST:
                o = Instantiate(Minions.priest) as GameObject;
                break;
            case Entity.Type.ROGUE:
                o = Instantiate(Minions.rogue) as GameObject;
                break;
        }

        // A type with no prefab case leaves o null, and null is returned without any setup.
        if (o != null && !spawn.entity.type.Equals(Entity.Type.BUILDING))
        {
            o.transform.position = this.transform.position;
            o.GetComponent<EntityController>().Entity = spawn.entity;
            o.GetComponent<EntityController>().Bounty = spawn.bounty;
        

            SetLayerRecursively(o, Layers.ENEMY);
        }

        return o;
    }

    /// <summary>
    /// Applies the same rule as Layers.SetLayerRecursively: WEAPON objects keep their layer, and
    /// children named Detector become PLAYER_DETECTOR and are not descended into.
    /// </summary>
    private void SetLayerRecursively(GameObject obj, int newLayer)
    {
        if (null == obj)
        {
            return;
        }

        if(obj.layer != Layers.WEAPON)
        {
            obj.layer = newLayer;
        }

        foreach (Transform child in obj.transform)
        {
            if (null == child)
            {
                continue;
            }

            if (child.name.Equals("Detector"))
            {
                child.gameObject.layer = Layers.PLAYER_DETECTOR;
                continue;
            }

            SetLayerRecursively(child.gameObject, newLayer);
        }
    }
}
