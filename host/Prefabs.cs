using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host {
	/// <summary>
	/// The prefab assets: every prefab the scripts load by Resources path, registered under that
	/// path, and the few that scenes hand to the scripts' fields. Art is blank placeholders.
	/// </summary>
	public static class Prefabs {
		public static GameObject GridLine, GestureLine, Gesture, Bubble, BuildButton;

		public static void Register() {
			GameObject explosion = Engine.CreatePrefab("Explosion");
			explosion.AddComponent<SpriteRenderer>().sprite = Art("Texture/Spells/explosion");

			Unit<ArcherController>(Prefab("Prefab/Minions/Peasant"), "Player");
			Unit<SoldierController>(Prefab("Prefab/Minions/Soldier"), "Player");
			Unit<KnightController>(Prefab("Prefab/Minions/Knight"), "Player");
			Unit<RogueController>(Prefab("Prefab/Minions/Rogue"), "Player");
			Unit<PriestController>(Prefab("Prefab/Minions/Priest"), "Player");

			foreach (string path in new[] { "Blocks/Dirt", "Blocks/GrassDirt", "Blocks/GrassDirtRight", "Blocks/GrassDirtLeft", "Blocks/DirtLeftDown",
				"Blocks/DirtRightDown", "Blocks/BackgroundDirt", "Blocks/BackgroundDirtRight", "Blocks/BackgroundDirtLeft", "Decoration/Tree",
				"Buildings/Tower2", "Animations/Icons/ShieldGreen" }) {
				Prefab("Prefab/" + path).AddComponent<SpriteRenderer>().sprite = Art("Texture/" + path);
			}
			Block("wood/block9", 1);
			Block("wood/block12", 2);
			Block("wood/block13", 3);
			Block("stone/stone1", 1);
			Block("stone/stone2", 2);
			Block("stone/stone3", 3);
			for (int world = 1; world <= 5; world++) {
				// Laid every 64 units at y 4.55 (GenerateMap): the ground's top is at y -0.5.
				GameObject tile = Prefab("Prefab/Tiles/Big" + world);
				tile.AddComponent<SpriteRenderer>().sprite = Art("Texture/Maps/bg_" + world);
				BoxCollider2D ground = Make.Add<BoxCollider2D>("Ground", tile.transform, 0, -10.05f);
				ground.size = new Vector2(64, 10);
				ground.gameObject.layer = Layers.GROUND;
			}

			CannonController cannon = Trap<CannonController>("Prefab/Traps/Cannon", "Texture/UI/Pictures/cannon_picture");
			// The cannon fires at units up to 25 units ahead.
			BoxCollider2D sight = Trigger(Make.Add<BoxCollider2D>("Detector", cannon.transform, 1, 0.5f));
			sight.size = new Vector2(50, 6);
			sight.gameObject.layer = Layers.ENEMY_DETECTOR;
			Make.Add<UIProgressBar>("Bar", cannon.transform, 1, 2).gameObject.SetActive(false);
			ChestController chest = Trap<ChestController>("Prefab/Objects/Chest", "Texture/Objects/dark-wood-closed");
			chest.closed = Art("Texture/Objects/dark-wood-closed");
			chest.destroy = Art("Texture/Objects/dark-wood-open");
			GameObject canvas = Make.Obj("Canvas", chest.transform, 1, 2);
			chest.hour = Make.Text("Hour", canvas.transform);
			canvas.SetActive(false);

			GameObject arrow = Prefab("Prefab/Objects/Arrow");
			arrow.layer = Layers.WEAPON;
			arrow.AddComponent<SpriteRenderer>().sprite = Art("Texture/Objects/arrow");
			arrow.AddComponent<Rigidbody2D>();
			Trigger(arrow.AddComponent<BoxCollider2D>()).size = new Vector2(0.8f, 0.2f);
			arrow.AddComponent<ProjectileArrow>();

			// The coin's solid box lands it and meets the ground or a block; its smaller trigger
			// inside meets the units that walk into it. On the Gold layer it meets neither another
			// coin nor the chest or unit that dropped it (LayerMatrix).
			GameObject gold = Prefab("Prefab/Objects/Gold");
			gold.AddComponent<SpriteRenderer>().sprite = Art("Texture/Objects/coin");
			GameObject coin = Make.Obj("Coin", gold.transform, 0, 0.25f);
			gold.layer = coin.layer = LayerMask.NameToLayer("Gold");
			coin.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
			Trigger(coin.AddComponent<BoxCollider2D>()).size = new Vector2(0.3f, 0.3f);
			AudioSource coinAudio = coin.AddComponent<AudioSource>();
			coinAudio.clip = Resources.Load<AudioClip>("Audio/SFX/coin");
			coin.AddComponent<GoldController>().goldAudio = coinAudio;
			gold.AddComponent<Rigidbody2D>();

			GameObject rock = Projectile("Prefab/Projectile/Projectile1", "Texture/Spells/Rock/rock", 0.6f);
			rock.AddComponent<CircleCollider2D>();
			rock.AddComponent<TargetJoint2D>();
			rock.AddComponent<RockController>();
			Projectile("Prefab/Projectile/Cannonball", "Texture/Objects/cannonball", 0.3f).AddComponent<ProjectileCannon>().explosion = explosion;
			GameObject fireball = Projectile("Prefab/Spells/Fireball/Fireball", "Texture/Spells/Fireball/Big/fireball_1", 0.5f);
			fireball.AddComponent<TargetJoint2D>();
			fireball.AddComponent<FireballController>().explosion = explosion;
			GameObject shield = Prefab("Prefab/Spells/Shield");
			shield.layer = Layers.SHIELD;
			shield.AddComponent<SpriteRenderer>().sprite = Art("Texture/Spells/Shield/bubble-128px");
			Trigger(shield.AddComponent<CircleCollider2D>()).radius = 2;
			shield.AddComponent<ShieldKingController>();

			GameObject audio = Prefab("Prefab/Music/Audio");
			audio.AddComponent<AudioManager>().source = audio.AddComponent<AudioSource>();

			GameObject quest = Prefab("Prefab/UI/Quest");
			QuestController questController = quest.AddComponent<QuestController>();
			questController.title = Make.Text("Title", quest.transform);
			questController.icon = Make.Add<Image>("Icon", quest.transform);
			questController.completedImage = Make.Text("Completed", quest.transform, "Completed").gameObject;
			questController.completedImage.SetActive(false);
			questController.stars = Make.Obj("Stars", quest.transform);
			for (int i = 1; i <= 3; i++) {
				Make.Text("Star " + i, questController.stars.transform, "*").gameObject.SetActive(false);
			}
			questController.stars.SetActive(false);
			Make.Button("Fight", quest.transform, questController, "OnClickFight");

			ScenarioSelectMinionButton minionButton = Make.Toggle<ScenarioSelectMinionButton>(Prefab("Prefab/UI/SelectMinion"), "OnClick");
			minionButton.minionImage = Make.Add<Image>("Icon", minionButton.transform);
			ScenarioSelectSpellButton spellButton = Make.Toggle<ScenarioSelectSpellButton>(Prefab("Prefab/UI/SelectSpell"), "OnClick");
			spellButton.spellImage = Make.Add<Image>("Icon", spellButton.transform);

			// Not loaded by path: the scenes put these in the scripts' fields.
			GridLine = Engine.CreatePrefab("GridLine");
			GridLine.AddComponent<LineRenderer>().positionCount = 2;
			GestureLine = Engine.CreatePrefab("GestureLine");
			GestureLine.AddComponent<LineRenderer>();
			Gesture = Engine.CreatePrefab("Gesture");
			Gesture.AddComponent<Gesture2Controller>().gestureOnScreenPrefab = GestureLine.transform;
			Bubble = Engine.CreatePrefab("Bubble");
			Bubble.AddComponent<RectTransform>();
			Bubble.AddComponent<BubbleChatController>();
			Make.Text("Text", Bubble.transform);
			BuildButton = Engine.CreatePrefab("BuildButton");
			Make.Add<Image>("Icon", BuildButton.transform);
			Make.Text("Count", BuildButton.transform);
			BuildButton.AddComponent<Button>();
			Make.Wire(BuildButton, BuildButton.AddComponent<CreateBlockButton>(), "OnClick");
		}

		/// <summary>
		/// Makes root a fighting unit: Body, Detector, life bar, a melee weapon for melee units,
		/// body box and Rigidbody2D on the layer, and the controller T. A minion's root stands at its
		/// feet (1 by 2); a king's, PlayerKingdomController, at the lower left cell of its 2 by 4,
		/// with Detector and BarLife under Body as GenerateMap looks them up.
		/// </summary>
		public static T Unit<T>(GameObject root, string layer) where T : EntityController {
			bool king = typeof(PlayerKingdomController).IsAssignableFrom(typeof(T));
			bool melee = typeof(MeleeController).IsAssignableFrom(typeof(T));
			float w = king ? 2 : 1, h = king ? 4 : 2, x = king ? 0.5f : 0, y = king ? 1.5f : 1;
			root.layer = LayerMask.NameToLayer(layer);
			GameObject body = Make.Obj("Body", root.transform, x, y);
			body.layer = root.layer;
			body.AddComponent<SpriteRenderer>().sprite = Art("Sprite/" + root.name.ToLower() + "-body");
			Transform holder = king ? body.transform : root.transform;
			float cx = king ? 0 : x, cy = king ? 0 : y;
			// Sight reaches 4 units for melee, 11 for ranged units (their range is 10).
			BoxCollider2D detector = Trigger(Make.Add<BoxCollider2D>("Detector", holder, cx, cy));
			detector.size = new Vector2(melee ? 8 : 22, h);
			detector.gameObject.layer = LayerMask.NameToLayer(layer == "Enemy" ? "PlayerDetector" : "EnemyDetector");
			UIProgressBar bar = Make.Add<UIProgressBar>(king ? "BarLife" : "Bar", holder, cx, cy + h / 2 + 0.3f);
			bar.fillAmount = 1;
			bar.gameObject.layer = root.layer;
			if (!king) {
				bar.gameObject.SetActive(false);
			}
			if (melee) {
				// Reaches 1 past the body on both sides.
				BoxCollider2D weapon = Trigger(Make.Add<BoxCollider2D>("Weapon", root.transform, x, y));
				weapon.size = new Vector2(w + 2, h / 2);
				weapon.gameObject.layer = Layers.WEAPON;
				weapon.gameObject.AddComponent<WeaponController>();
			}
			root.AddComponent<Animator>();
			root.AddComponent<Rigidbody2D>();
			BoxCollider2D box = root.AddComponent<BoxCollider2D>();
			box.size = new Vector2(w, h);
			box.offset = new Vector2(x, y);
			T unit = root.AddComponent<T>();
			unit.scaleX = w;
			unit.scaleY = h;
			unit.origin = Origin(root, x, y - h / 2);
			return unit;
		}

		/// <summary>
		/// The origin ListMinionsFound measures a unit from: the middle of its bottom edge, a quarter lower,
		/// so a block on the same ground stands above it as the search asks (distY > 0).
		/// </summary>
		static Transform Origin(GameObject root, float x, float bottom) {
			return Make.Obj("Origin", root.transform, x, bottom - 0.25f).transform;
		}

		static GameObject Prefab(string path) {
			GameObject root = Engine.CreatePrefab(path.Substring(path.LastIndexOf('/') + 1));
			Engine.RegisterPrefab(path, root);
			return root;
		}

		static Sprite Art(string path) {
			return Resources.Load<Sprite>(path);
		}

		static T Trigger<T>(T collider) where T : Collider2D {
			collider.isTrigger = true;
			return collider;
		}

		/// <summary>
		/// A block of `width` cells: the root is its left cell, scaled to the width; child 0 holds the
		/// sprite, whose name tells BuildingController the material.
		/// </summary>
		static void Block(string path, int width) {
			GameObject root = Prefab("Prefab/Blocks/buildings/auto-generated/" + path);
			root.layer = Layers.BUILDING_PLAYER;
			string art = "Texture/Buildings/" + path.Replace('/', '-');
			Make.Add<SpriteRenderer>("Sprite", root.transform, 0.5f, 0).sprite = Art(art);
			root.AddComponent<Rigidbody2D>();
			root.AddComponent<BoxCollider2D>().offset = new Vector2(0.5f, 0);
			BuildingController block = root.AddComponent<BuildingController>();
			block.type = (Block.Type)Enum.Parse(typeof(Block.Type), root.name);
			block.destroy1 = Art(art + "-destroy1");
			block.destroy2 = Art(art + "-destroy2");
			block.scaleX = width;
			block.scaleY = 1;
			block.origin = root.transform;
			root.transform.localScale = new Vector3(width, 1, 1);
		}

		/// <summary>
		/// A trap of 3 by 2 cells whose root is its lower left cell.
		/// </summary>
		static T Trap<T>(string path, string art) where T : EntityController {
			GameObject root = Prefab(path);
			root.layer = Layers.PLAYER_BUILDING;
			Make.Add<SpriteRenderer>("Body", root.transform, 1, 0.5f).sprite = Art(art);
			root.AddComponent<Rigidbody2D>();
			BoxCollider2D box = root.AddComponent<BoxCollider2D>();
			box.size = new Vector2(3, 2);
			box.offset = new Vector2(1, 0.5f);
			T trap = root.AddComponent<T>();
			trap.scaleX = 3;
			trap.scaleY = 2;
			trap.origin = Origin(root, 1, -0.5f);
			return trap;
		}

		static GameObject Projectile(string path, string art, float radius) {
			GameObject root = Prefab(path);
			root.layer = Layers.PROJECTILE;
			root.AddComponent<SpriteRenderer>().sprite = Art(art);
			root.AddComponent<Rigidbody2D>();
			Trigger(root.AddComponent<CircleCollider2D>()).radius = radius;
			return root;
		}
	}
}
