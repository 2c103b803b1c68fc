using UnityEngine;

namespace Host {
	/// <summary>
	/// The quests scene "Levels": the quest list.
	/// </summary>
	public static class LevelsScene {
		public static void Build() {
			Quests(Make.Obj("Canvas").transform);
		}

		/// <summary>
		/// A quest window: QuestsController fills QuestGrid with Prefab/UI/Quest cards; Back hides it.
		/// </summary>
		public static QuestsController Quests(Transform parent) {
			GameObject window = Make.Obj("QuestWindow", parent);
			QuestsController quests = window.AddComponent<QuestsController>();
			quests.questGrid = Make.Obj("QuestGrid", window.transform);
			quests.parent = window;
			quests.button_red = Resources.Load<Sprite>("Texture/UI/button_red");
			quests.button_yellow = Resources.Load<Sprite>("Texture/UI/button_yellow");
			Make.Button("Back", window.transform, quests, "OnClickBack");
			return quests;
		}
	}
}
