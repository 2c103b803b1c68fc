/*
 * Builds the "Spells" scene by placing the spell book under a new canvas. Book lays out the book's
 * window, a detail panel that starts hidden, and two prefabs (a spell button and a stat row), then
 * hands all of them to BookSpellsController through its fields.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Host {
	/// <summary>
	/// The spell book scene "Spells".
	/// </summary>
	public static class SpellsScene {
		public static void Build() {
			Book(Make.Obj("Canvas").transform);
		}

		/// <summary>
		/// The spell book: a button per unlocked spell in SpellsGrid opens SpellWindow with a stat row each.
		/// </summary>
		public static BookSpellsController Book(Transform parent) {
			GameObject window = Make.Obj("SpellsWindow", parent);
			BookSpellsController book = window.AddComponent<BookSpellsController>();
			book.spellsGrid = Make.Obj("SpellsGrid", window.transform);
			GameObject spell = Make.Obj("SpellWindow", window.transform);
			book.spellWindow = spell;
			book.picture = Make.Add<Image>("SpellPicture", spell.transform);
			book.nameSpell = Make.Text("SpellName", spell.transform);
			book.gold = Make.Text("SpellCost", spell.transform);
			book.grid = Make.Obj("StatGrid", spell.transform);
			// The close button calls Close on a motion component added to the detail window
			// itself.
			Make.Button("CloseSpell", spell.transform, spell.AddComponent<EMOpenCloseMotion>(), "Close", false);
			// Deactivated only after its children and close button exist, so the panel starts
			// hidden.
			spell.SetActive(false);

			book.spellPrefab = Engine.CreatePrefab("SpellButton");
			book.spellPrefab.AddComponent<Button>();
			// The image sits one level deeper, in an Icon child, beside the label.
			Make.Add<Image>("Spell", Make.Obj("Icon", book.spellPrefab.transform).transform);
			Make.Text("SpellLabel", book.spellPrefab.transform);

			book.statPrefab = Engine.CreatePrefab("Stat");
			book.statPrefab.AddComponent<MetadataSpellUpdateBook>();
			Make.Text("Value", book.statPrefab.transform);
			Make.Text("Label", book.statPrefab.transform);
			Make.Button("Button", book.statPrefab.transform);
			return book;
		}
	}
}
