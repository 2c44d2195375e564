/*
 * Shows and relabels the direct children of a Unity UI root, addressing each child only by its
 * index. Start calls updateHUD to set which children are active for the current
 * gameControl.currentState, switches SmartLocalization to the device language, and writes a
 * localized string into each label. While the state is MAINMENU, SETTINGS or RESET, Update turns
 * each full push of the raw Vertical axis into one step of the shared currentP, and changeMenu
 * colours the selected row white and the others grey. Every method depends on the children keeping
 * their order, so inserting, removing or reordering a child shifts what each index points to.
 * currentP is public static, so every instance uses the same selection and code outside this class
 * can read or change it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using SmartLocalization;

/// <summary>
/// The component expects to sit on a UI root whose direct children are in a fixed order, with
/// indexes from 0 up to 52. Unity throws when GetChild is given an index past the last child. Unity
/// calls Start once and calls Update every frame while the component is enabled.
/// </summary>
public class Botones : MonoBehaviour {
	/// <summary>
	/// Goes true on the frame the Vertical axis first reaches +1. The MAINMENU or RESET up switch
	/// uses it and clears it, or it is cleared when the axis comes back strictly between -1 and +1.
	/// </summary>
	bool upSelect;
	/// <summary>
	/// Works like upSelect, but for the axis reaching -1. The down switches use it and clear it.
	/// </summary>
	bool downSelect;
	/// <summary>
	/// The highlighted row, read by Update and changeMenu. Because it is static, it keeps its value
	/// across scene loads until Start sets it back to p0p.
	/// </summary>
	public static Botones.PlayersMenuOption currentP;
	/// <summary>
	/// A latch that stops a held direction from repeating. It is true when the axis has been
	/// released since the last step. It goes false once a step is triggered and returns to true
	/// only when the raw axis is neither +1 nor -1, so holding a direction moves the selection once
	/// rather than once per frame.
	/// </summary>
	private bool joyActivo = true;
	/// <summary>
	/// Assigned in Start from LanguageManager.Instance. setLanguage and every label lookup in Start
	/// dereference it, so none of them can run before that assignment.
	/// </summary>
	LanguageManager localizator;


	#region enums
	/// <summary>
	/// Five row values. The main menu cycles p0p to p3p, and the RESET prompt uses only p0p and
	/// p1p. No switch in this class handles p4p, so while it is set, changeMenu and both selectors
	/// do nothing.
	/// </summary>
	public enum PlayersMenuOption{
		p0p, p1p, p2p, p3p, p4p
	};
	#endregion 


	/// <summary>
	/// Chooses a SmartLocalization culture code from Application.systemLanguage and applies it with
	/// ChangeLanguage. English and every language not listed end up on "en". For example,
	/// SystemLanguage.Catalan gives "ca", while SystemLanguage.Dutch falls to the default case. The
	/// method dereferences localizator, so it must run after Start has assigned it.
	/// </summary>
	void setLanguage()
	{
		switch (Application.systemLanguage) 
		{
		case SystemLanguage.Catalan:
			this.localizator.ChangeLanguage ("ca");
			break;
		
		case SystemLanguage.ChineseTraditional:
			this.localizator.ChangeLanguage ("zh-CHT");
			//"zh-CHT"-> Chinese (Traditional) in iOS
			break;    
		
		case SystemLanguage.ChineseSimplified:
			this.localizator.ChangeLanguage ("zh-CHS");
			//"zh-CHS"-> Chinese (Simplified) in iOS
			break;

		case SystemLanguage.English:
			this.localizator.ChangeLanguage ("en");
			break;

		case SystemLanguage.French:
			this.localizator.ChangeLanguage ("fr");
			break;

		case SystemLanguage.German:
			this.localizator.ChangeLanguage ("de");
			break;

		case SystemLanguage.Italian:
			this.localizator.ChangeLanguage ("it");
			break;
		case SystemLanguage.Japanese:
			this.localizator.ChangeLanguage ("ja");
			break;
		case SystemLanguage.Portuguese:
			this.localizator.ChangeLanguage ("pt");
			break;
		case SystemLanguage.Russian:
			this.localizator.ChangeLanguage ("ru");
			break;
		case SystemLanguage.Spanish:
			this.localizator.ChangeLanguage ("es");
			break;
		// Catches every SystemLanguage value not named above, so every device gets one of these
		// codes.
		default:
			this.localizator.ChangeLanguage ("en");
			break;

		}
	}

	/// <summary>
	/// Builds the first screen in three steps, and their order matters. First updateHUD toggles
	/// children for the state gameControl already holds. Next the localizer is fetched and switched
	/// to the system language. Only then are the labels filled. Nothing else in this class writes
	/// these texts, so the labels show the language chosen here for as long as the component lives.
	/// </summary>
	void Start () {
		// Uses no localized text, so it can run before localizator is assigned. If currentState
		// matches none of updateHUD's states, no child is toggled.
		updateHUD ();
		localizator = LanguageManager.Instance;
		// Must come after the line above, because setLanguage calls ChangeLanguage on localizator.
		this.setLanguage();


		// Resets the shared selection, so the highlight starts on the first main-menu row each
		// time this component starts.
		currentP = PlayersMenuOption.p0p;
		// Logs the detected system language name to the Unity console.
		print ("IDIOMA: " + Application.systemLanguage.ToString());

		// Each line writes the value of one key into a Text component at a fixed index. GetChild
		// and GetComponent also find inactive children, so labels on hidden screens are filled as
		// well. A double GetChild reaches a label nested one level down. If a child has no Text
		// component, GetComponent returns null and the .text assignment throws. Child 46 holds
		// four labels, numbered 0 to 3, which updateHUD's SETTINGS block shows according to
		// controlsMode.
		this.transform.GetChild (46).gameObject.transform.GetChild (0).GetComponent<Text> ().text = localizator.GetTextValue ("acelero");
		this.transform.GetChild (50).gameObject.GetComponent<Text> ().text = localizator.GetTextValue ("areyousure");
		this.transform.GetChild (17).gameObject.GetComponent<Text> ().text = localizator.GetTextValue ("best");
		this.transform.GetChild (46).gameObject.transform.GetChild (1).GetComponent<Text> ().text = localizator.GetTextValue ("buttons");
		this.transform.GetChild (35).gameObject.GetComponent<Text> ().text = localizator.GetTextValue ("congrats");
		this.transform.GetChild (28).gameObject.transform.GetChild (0).GetComponent<Text> ().text = localizator.GetTextValue ("continue");
		this.transform.GetChild (46).gameObject.transform.GetChild (3).GetComponent<Text> ().text = localizator.GetTextValue ("controls");
		this.transform.GetChild (27).gameObject.transform.GetChild (0).GetComponent<Text> ().text = localizator.GetTextValue ("endgame");
		// updateHUD shows child 0 only in its GAMEOVER and CONTINUE blocks.
		this.transform.GetChild (0).gameObject.GetComponent<Text> ().text = localizator.GetTextValue ("gameover");
		this.transform.GetChild (44).gameObject.transform.GetChild (0).GetComponent<Text> ().text = localizator.GetTextValue ("howto");
		this.transform.GetChild (7).gameObject.transform.GetChild (0).GetComponent<Text> ().text = localizator.GetTextValue ("leaderboard");
		// updateHUD shows child 1 in its GAMEOVER, CONTINUE and INGAME blocks.
		this.transform.GetChild (1).gameObject.GetComponent<Text> ().text = localizator.GetTextValue ("meters");
		// Children 11 and 12 are the second and third main-menu rows (p1p and p2p in changeMenu).
		// Child 0 of each is its label, and child 1 is an indicator that updateHUD shows from the
		// sfx and music switches.
		this.transform.GetChild (12).gameObject.transform.GetChild (0).GetComponent<Text> ().text = localizator.GetTextValue ("music");
		this.transform.GetChild (42).gameObject.GetComponent<Text> ().text = localizator.GetTextValue ("next");
		this.transform.GetChild (23).gameObject.GetComponent<Text> ().text = localizator.GetTextValue ("night");
		// Children 51 and 52 are the two RESET choices. changeMenu makes 51 white for p0p and 52
		// white for p1p.
		this.transform.GetChild (52).gameObject.transform.GetChild (0).GetComponent<Text> ().text = localizator.GetTextValue ("nodelete");
		this.transform.GetChild (6).gameObject.transform.GetChild (0).GetComponent<Text> ().text = localizator.GetTextValue ("ok");
		this.transform.GetChild (36).gameObject.transform.GetChild (0).GetComponent<Text> ().text = localizator.GetTextValue ("ok2");
		this.transform.GetChild (32).gameObject.transform.GetChild (0).GetComponent<Text> ().text = localizator.GetTextValue ("onemoretime");
		// Child 3 is the first main-menu row, which is white when currentP is p0p.
		this.transform.GetChild (3).gameObject.transform.GetChild (0).GetComponent<Text> ().text = localizator.GetTextValue ("play");
		this.transform.GetChild (15).gameObject.GetComponent<Text> ().text = localizator.GetTextValue ("record");
		// Child 38 is the fourth main-menu row (p3p). updateHUD hides it once globales.isReseted
		// is true.
		this.transform.GetChild (38).gameObject.transform.GetChild (0).GetComponent<Text> ().text = localizator.GetTextValue ("reset");
		this.transform.GetChild (9).gameObject.transform.GetChild (0).GetComponent<Text> ().text = localizator.GetTextValue ("resume");
		this.transform.GetChild (10).gameObject.transform.GetChild (0).GetComponent<Text> ().text = localizator.GetTextValue ("settings");
		this.transform.GetChild (11).gameObject.transform.GetChild (0).GetComponent<Text> ().text = localizator.GetTextValue ("sound");
		this.transform.GetChild (46).gameObject.transform.GetChild (2).GetComponent<Text> ().text = localizator.GetTextValue ("touch");
		// updateHUD shows child 45 only in its TUTORIAL block, together with child 36.
		this.transform.GetChild (45).gameObject.GetComponent<Text> ().text = localizator.GetTextValue ("tutorial");
		// Children 28 and 29 appear only in the CONTINUE block, and only when an ad is ready and
		// the other two flags tested there allow it.
		this.transform.GetChild (29).gameObject.GetComponent<Text> ().text = localizator.GetTextValue ("watch");
		this.transform.GetChild (51).gameObject.transform.GetChild (0).GetComponent<Text> ().text = localizator.GetTextValue ("yesdelete");
		this.transform.GetChild (24).gameObject.transform.GetChild (0).GetComponent<Text> ().text = localizator.GetTextValue ("world");

	}


	/// <summary>
	/// Steps the selection with the Vertical axis, but only in the three menu states. In every
	/// other state the method does nothing, and upSelect, downSelect and joyActivo keep the values
	/// they last had.
	/// </summary>
	void Update () {

		// SETTINGS passes this test, but no selector switch below handles it, so a push there only
		// raises upSelect or downSelect. Those flags stay raised until the axis returns to rest,
		// and the first MAINMENU or RESET frame that sees them uses them. changeMenu also runs
		// here every frame, so the colours are reapplied from currentP even when it was changed
		// elsewhere or the state has just switched.
		if (gameControl.currentState == gameControl.State.MAINMENU || gameControl.currentState == gameControl.State.SETTINGS || gameControl.currentState == gameControl.State.RESET) {
			//INIT
			changeMenu ();

			// GetAxisRaw skips Unity's input smoothing, so keys and a d-pad give exactly -1, 0 or
			// +1. An analog stick counts only at full deflection, because the tests below compare
			// with 1 and -1 exactly.
			float vertical = Input.GetAxisRaw ("Vertical");

			// Trace of one push up. Frame 1: vertical is 1 and joyActivo is true, so upSelect
			// becomes true and joyActivo false, and the MAINMENU switch moves one row and clears
			// upSelect. Frame 2: vertical is still 1, but joyActivo is false, so nothing happens.
			// Frame 3: vertical is 0, so the third test re-arms joyActivo, and the next push moves
			// again.
			if (vertical == 1 && this.joyActivo == true) {
				this.upSelect = true;
				this.joyActivo = false;
			}if (vertical == -1 && this.joyActivo == true) {
				this.downSelect = true;
				this.joyActivo = false;
			}if (vertical != 1 && vertical != -1) {
				this.upSelect = false;
				this.downSelect = false;
				this.joyActivo = true;
			}



			//SELECTOR UP-DOWN
			if (this.upSelect == true && gameControl.currentState == gameControl.State.MAINMENU) {

				// Main menu options run p0p..p3p and wrap at both ends: up from p0p goes to p3p.
				// p4p is never reached from here, and a currentP outside p0p..p3p matches no case and
				// leaves upSelect set.
				switch (currentP) {
				// Up from the top row wraps to the bottom row, p3p.
				case PlayersMenuOption.p0p:
					currentP = PlayersMenuOption.p3p;
					this.buttonsnd ();
					// Clearing the flag here stops the same push from stepping again on the next
					// frame. joyActivo stays false until the axis is released.
					this.upSelect = false;
					this.changeMenu ();
					break;

				case PlayersMenuOption.p1p:
					currentP = PlayersMenuOption.p0p;
					this.buttonsnd ();
					this.upSelect = false;
					this.changeMenu ();
					break;

				case PlayersMenuOption.p2p:
					currentP = PlayersMenuOption.p1p;
					this.buttonsnd ();
					this.upSelect = false;
					this.changeMenu ();

					break;

				case PlayersMenuOption.p3p:
					currentP = PlayersMenuOption.p2p;
					this.buttonsnd ();
					this.upSelect = false;
					this.changeMenu ();
					break;

				}
			}

			// The RESET prompt has two rows, so up just toggles between them, as down does: p0p
			// goes to p1p, and p1p goes back to p0p.
			if (this.upSelect == true && gameControl.currentState == gameControl.State.RESET) {
				switch (currentP) {
				case PlayersMenuOption.p0p:
					currentP = PlayersMenuOption.p1p;
					this.buttonsnd ();
					this.changeMenu ();
					this.upSelect = false;
					break;

				case PlayersMenuOption.p1p:
					currentP = PlayersMenuOption.p0p;
					this.buttonsnd ();
					this.changeMenu ();
					this.upSelect = false;
					break;
				}
			}

			//SELECTOR DOWN
			if (this.downSelect == true && gameControl.currentState == gameControl.State.MAINMENU) {
				// Down walks p0p to p1p to p2p to p3p, then wraps from p3p back to p0p, the
				// reverse of the up switch.
				switch (currentP) {
				case PlayersMenuOption.p0p:
					currentP = PlayersMenuOption.p1p;
					this.downSelect = false;
					this.buttonsnd ();
					this.changeMenu ();
					break;

				case PlayersMenuOption.p1p:
					currentP = PlayersMenuOption.p2p;
					this.downSelect = false;
					this.changeMenu ();
					this.buttonsnd ();

					break;

				case PlayersMenuOption.p2p:
					currentP = PlayersMenuOption.p3p;
					this.downSelect = false;
					this.buttonsnd ();
					this.changeMenu ();
					break;

				case PlayersMenuOption.p3p:
					currentP = PlayersMenuOption.p0p;
					this.downSelect = false;
					this.buttonsnd ();
					this.changeMenu ();
					break;

				}
			}
			// Same toggle as the up branch. If currentP is p2p or p3p on entering RESET, neither case
			// matches, so the highlight does not move until currentP is set back to p0p or p1p.
			if (this.downSelect == true && gameControl.currentState == gameControl.State.RESET) {
				switch (currentP) {
				case PlayersMenuOption.p0p:
					currentP = PlayersMenuOption.p1p;
					this.downSelect = false;
					this.buttonsnd ();
					this.changeMenu ();
					break;

				case PlayersMenuOption.p1p:
					currentP = PlayersMenuOption.p0p;
					this.downSelect = false;
					this.buttonsnd ();
					this.changeMenu ();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Colours labels to show currentP. The chosen row's Text turns Color.white and every other row
	/// in the same group turns Color.grey, so exactly one row in the group is white after a
	/// matching call. It changes only colours, never visibility. It does nothing outside MAINMENU
	/// and RESET, or when currentP has no case. Update calls it every frame in the menu states and
	/// again after each step.
	/// </summary>
	public void changeMenu()
	{
		if (gameControl.currentState == gameControl.State.MAINMENU) 
		{
			switch (currentP) {
			// Main-menu rows: p0p is child 0 of child 3, p1p is both children of 11, p2p is both
			// children of 12, and p3p is child 0 of child 38.
			case PlayersMenuOption.p0p:
				this.transform.GetChild (3).gameObject.transform.GetChild (0).gameObject.GetComponent<Text>().color = Color.white;
				// Children 11 and 12 each carry two Text components, the label and the switch
				// indicator. Both are recoloured, so the indicator takes the row's colour even
				// while updateHUD has it hidden.
				this.transform.GetChild (11).gameObject.transform.GetChild (0).gameObject.GetComponent<Text>().color = Color.grey;
				this.transform.GetChild (11).gameObject.transform.GetChild (1).gameObject.GetComponent<Text>().color = Color.grey;
				this.transform.GetChild (12).gameObject.transform.GetChild (0).gameObject.GetComponent<Text>().color = Color.grey;
				this.transform.GetChild (12).gameObject.transform.GetChild (1).gameObject.GetComponent<Text>().color = Color.grey;
				this.transform.GetChild (38).gameObject.transform.GetChild (0).gameObject.GetComponent<Text>().color = Color.grey;

				break;

			case PlayersMenuOption.p1p:
				this.transform.GetChild (3).gameObject.transform.GetChild (0).gameObject.GetComponent<Text>().color = Color.grey;
				this.transform.GetChild (11).gameObject.transform.GetChild (0).gameObject.GetComponent<Text>().color = Color.white;
				this.transform.GetChild (11).gameObject.transform.GetChild (1).gameObject.GetComponent<Text>().color = Color.white;
				this.transform.GetChild (12).gameObject.transform.GetChild (0).gameObject.GetComponent<Text>().color = Color.grey;
				this.transform.GetChild (12).gameObject.transform.GetChild (1).gameObject.GetComponent<Text>().color = Color.grey;
				this.transform.GetChild (38).gameObject.transform.GetChild (0).gameObject.GetComponent<Text>().color = Color.grey;

				break;

			case PlayersMenuOption.p2p:
				this.transform.GetChild (3).gameObject.transform.GetChild (0).gameObject.GetComponent<Text>().color = Color.grey;
				this.transform.GetChild (11).gameObject.transform.GetChild (0).gameObject.GetComponent<Text>().color = Color.grey;
				this.transform.GetChild (11).gameObject.transform.GetChild (1).gameObject.GetComponent<Text>().color = Color.grey;
				this.transform.GetChild (12).gameObject.transform.GetChild (0).gameObject.GetComponent<Text>().color = Color.white;
				this.transform.GetChild (12).gameObject.transform.GetChild (1).gameObject.GetComponent<Text>().color = Color.white;
				this.transform.GetChild (38).gameObject.transform.GetChild (0).gameObject.GetComponent<Text>().color = Color.grey;
				break;

			case PlayersMenuOption.p3p:
				this.transform.GetChild (3).gameObject.transform.GetChild (0).gameObject.GetComponent<Text>().color = Color.grey;
				this.transform.GetChild (11).gameObject.transform.GetChild (0).gameObject.GetComponent<Text>().color = Color.grey;
				this.transform.GetChild (11).gameObject.transform.GetChild (1).gameObject.GetComponent<Text>().color = Color.grey;
				this.transform.GetChild (12).gameObject.transform.GetChild (0).gameObject.GetComponent<Text>().color = Color.grey;
				this.transform.GetChild (12).gameObject.transform.GetChild (1).gameObject.GetComponent<Text>().color = Color.grey;
				this.transform.GetChild (38).gameObject.transform.GetChild (0).gameObject.GetComponent<Text>().color = Color.white;
				break;

			}
		}
		// This is a separate if from the MAINMENU block. currentState holds one value at a time,
		// so at most one of the two blocks runs.
		if (gameControl.currentState == gameControl.State.RESET) {
			switch (currentP) {
			case PlayersMenuOption.p0p:
				// Child 51 is white for p0p and child 52 for p1p. If p2p or p3p is left over from
				// the main menu, neither case matches and both keep their earlier colours.
				this.transform.GetChild (51).gameObject.transform.GetChild (0).gameObject.GetComponent<Text>().color = Color.white;
				this.transform.GetChild (52).gameObject.transform.GetChild (0).gameObject.GetComponent<Text>().color = Color.grey;

				break;

			case PlayersMenuOption.p1p:
				this.transform.GetChild (51).gameObject.transform.GetChild (0).gameObject.GetComponent<Text>().color = Color.grey;
				this.transform.GetChild (52).gameObject.transform.GetChild (0).gameObject.GetComponent<Text>().color = Color.white;
				break;
			}

		}
	}

	/// <summary>
	/// Sets the layout for the current gameControl state by calling SetActive on child indexes,
	/// with one block per state. Most blocks set nearly every index, so the result mostly does not
	/// depend on the screen before it. Any index a block skips keeps whatever the previous layout
	/// left: this class never sets index 39, and several blocks skip 20, 47 or 52. A new child
	/// changes with state only if each block names its index. In this class it runs only from
	/// Start, and because it is public, other code can call it again after a state change.
	/// </summary>
	public void updateHUD()
	{
		if (gameControl.currentState == gameControl.State.GAMEOVER) 
		{
			//Parenting
			this.transform.GetChild(0).gameObject.SetActive(true);
			this.transform.GetChild(1).gameObject.SetActive(true);

			this.transform.GetChild(2).gameObject.SetActive(false);
			this.transform.GetChild(3).gameObject.SetActive(false);
			this.transform.GetChild(4).gameObject.SetActive(false);
			this.transform.GetChild(5).gameObject.SetActive(false);
			this.transform.GetChild(6).gameObject.SetActive(false);
			this.transform.GetChild(7).gameObject.SetActive(false);
			this.transform.GetChild(8).gameObject.SetActive(false);
			this.transform.GetChild(9).gameObject.SetActive(false);
			this.transform.GetChild(10).gameObject.SetActive(false);
			this.transform.GetChild(11).gameObject.SetActive(false);
			this.transform.GetChild(12).gameObject.SetActive(false);
			this.transform.GetChild(13).gameObject.SetActive(false);
			this.transform.GetChild(14).gameObject.SetActive(false);
			// Exactly one of child 15 (record label) and child 17 (best label) is shown, chosen by
			// globales.showNewRecord.
			if (globales.showNewRecord) 	{
				this.transform.GetChild(15).gameObject.SetActive(true);
				this.transform.GetChild(17).gameObject.SetActive(false);
			}
			else	{
				this.transform.GetChild(15).gameObject.SetActive(false);
				this.transform.GetChild(17).gameObject.SetActive(true);
			}
			this.transform.GetChild(16).gameObject.SetActive(false);
			this.transform.GetChild(18).gameObject.SetActive(false);
			this.transform.GetChild(19).gameObject.SetActive(false);
			this.transform.GetChild(20).gameObject.SetActive(false);
			this.transform.GetChild(21).gameObject.SetActive(false);
			this.transform.GetChild(22).gameObject.SetActive(false);
			// Child 23 (night label) appears only when globales.showNewRecordNight is set. Apart
			// from the record choice, this layout shows 0, 1, 32, 33, 34, 43 and 48.
			if (globales.showNewRecordNight) 	{
				this.transform.GetChild(23).gameObject.SetActive(true);
			}
			else	{
				this.transform.GetChild(23).gameObject.SetActive(false);
			}
			this.transform.GetChild(24).gameObject.SetActive(false);
			this.transform.GetChild(25).gameObject.SetActive(false);
			this.transform.GetChild(26).gameObject.SetActive(false);
			this.transform.GetChild(27).gameObject.SetActive(false);
			this.transform.GetChild(28).gameObject.SetActive(false);
			this.transform.GetChild(29).gameObject.SetActive(false);
			this.transform.GetChild(30).gameObject.SetActive(false);
			this.transform.GetChild(31).gameObject.SetActive(false);
			this.transform.GetChild(32).gameObject.SetActive(true);
			this.transform.GetChild(33).gameObject.SetActive(true);
			this.transform.GetChild(34).gameObject.SetActive(true);
			this.transform.GetChild(35).gameObject.SetActive(false);
			this.transform.GetChild(36).gameObject.SetActive(false);
			this.transform.GetChild(37).gameObject.SetActive(false);
			this.transform.GetChild(38).gameObject.SetActive(false);
			this.transform.GetChild(40).gameObject.SetActive(false);
			this.transform.GetChild(41).gameObject.SetActive(false);
			this.transform.GetChild(42).gameObject.SetActive(false);
			this.transform.GetChild(43).gameObject.SetActive(true);
			this.transform.GetChild(44).gameObject.SetActive(false);
			this.transform.GetChild(45).gameObject.SetActive(false);
			this.transform.GetChild(46).gameObject.SetActive(false);
			this.transform.GetChild(47).gameObject.SetActive(false);
			this.transform.GetChild(48).gameObject.SetActive(true);
			this.transform.GetChild(49).gameObject.SetActive(false);
			this.transform.GetChild(50).gameObject.SetActive(false);
			this.transform.GetChild(51).gameObject.SetActive(false);
		}

		// Children 0 to 26 are set as in GAMEOVER, including the record choice. After that, this
		// block shows 27 (endgame label) and 42 (next label) in place of 32 to 34, 43 and 48.
		if (gameControl.currentState == gameControl.State.CONTINUE) 
		{
			//Parenting
			this.transform.GetChild(0).gameObject.SetActive(true);
			this.transform.GetChild(1).gameObject.SetActive(true);

			this.transform.GetChild(2).gameObject.SetActive(false);
			this.transform.GetChild(3).gameObject.SetActive(false);
			this.transform.GetChild(4).gameObject.SetActive(false);
			this.transform.GetChild(5).gameObject.SetActive(false);
			this.transform.GetChild(6).gameObject.SetActive(false);
			this.transform.GetChild(7).gameObject.SetActive(false);
			this.transform.GetChild(8).gameObject.SetActive(false);
			this.transform.GetChild(9).gameObject.SetActive(false);
			this.transform.GetChild(10).gameObject.SetActive(false);
			this.transform.GetChild(11).gameObject.SetActive(false);
			this.transform.GetChild(12).gameObject.SetActive(false);
			this.transform.GetChild(13).gameObject.SetActive(false);
			this.transform.GetChild(14).gameObject.SetActive(false);
			if (globales.showNewRecord) 	{
				this.transform.GetChild(15).gameObject.SetActive(true);
				this.transform.GetChild(17).gameObject.SetActive(false);
			}
			else	{
				this.transform.GetChild(15).gameObject.SetActive(false);
				this.transform.GetChild(17).gameObject.SetActive(true);
			}
			this.transform.GetChild(16).gameObject.SetActive(false);
			this.transform.GetChild(18).gameObject.SetActive(false);
			this.transform.GetChild(19).gameObject.SetActive(false);
			this.transform.GetChild(20).gameObject.SetActive(false);
			this.transform.GetChild(21).gameObject.SetActive(false);
			this.transform.GetChild(22).gameObject.SetActive(false);
			if (globales.showNewRecordNight) 	{
				this.transform.GetChild(23).gameObject.SetActive(true);
			}
			else	{
				this.transform.GetChild(23).gameObject.SetActive(false);
			}
			this.transform.GetChild(24).gameObject.SetActive(false);
			this.transform.GetChild(25).gameObject.SetActive(false);
			this.transform.GetChild(26).gameObject.SetActive(false);
			this.transform.GetChild(27).gameObject.SetActive(true);
			// Children 28 and 29 are shown only when Unity Ads reports an ad ready,
			// globales.isContinue is set and globales.gameNight is not. For example, an ad that is
			// ready during a night game does not show them. There is no else, so when the test
			// fails both keep the state the previous layout gave them. Every other block in
			// updateHUD sets both to false.
			if (Advertisement.isReady () && globales.isContinue && !globales.gameNight)
			{
				this.transform.GetChild(28).gameObject.SetActive(true);
				this.transform.GetChild(29).gameObject.SetActive(true);
			}
			this.transform.GetChild(30).gameObject.SetActive(false);
			this.transform.GetChild(31).gameObject.SetActive(false);
			this.transform.GetChild(32).gameObject.SetActive(false);
			this.transform.GetChild(33).gameObject.SetActive(false);
			this.transform.GetChild(34).gameObject.SetActive(false);
			this.transform.GetChild(35).gameObject.SetActive(false);
			this.transform.GetChild(36).gameObject.SetActive(false);
			this.transform.GetChild(37).gameObject.SetActive(false);
			this.transform.GetChild(38).gameObject.SetActive(false);
			this.transform.GetChild(40).gameObject.SetActive(false);
			this.transform.GetChild(41).gameObject.SetActive(false);
			this.transform.GetChild(42).gameObject.SetActive(true);
			this.transform.GetChild(43).gameObject.SetActive(false);
			this.transform.GetChild(44).gameObject.SetActive(false);
			this.transform.GetChild(45).gameObject.SetActive(false);
			this.transform.GetChild(46).gameObject.SetActive(false);
			this.transform.GetChild(47).gameObject.SetActive(false);
			this.transform.GetChild(48).gameObject.SetActive(false);
			this.transform.GetChild(49).gameObject.SetActive(false);
			this.transform.GetChild(50).gameObject.SetActive(false);
			this.transform.GetChild(51).gameObject.SetActive(false);
		}

		//ALREADY IN MAIN MENU
		if (gameControl.currentState == gameControl.State.MAINMENU) 
		{
			//Parenting
			this.transform.GetChild(0).gameObject.SetActive(false);
			this.transform.GetChild(1).gameObject.SetActive(false);

			// Main-menu layout: shows child 2, the first row 3, rows 11 and 12, and child 48.
			// Children 17, 38 and 44 depend on the flags checked below.
			this.transform.GetChild(2).gameObject.SetActive(true);
			this.transform.GetChild(3).gameObject.SetActive(true);
			this.transform.GetChild(4).gameObject.SetActive(false);
			this.transform.GetChild(5).gameObject.SetActive(false);
			this.transform.GetChild(6).gameObject.SetActive(false);
			this.transform.GetChild(7).gameObject.SetActive(false);
			this.transform.GetChild(8).gameObject.SetActive(false);
			this.transform.GetChild(9).gameObject.SetActive(false);
			this.transform.GetChild(10).gameObject.SetActive(false);
			this.transform.GetChild(11).gameObject.SetActive(true);

			// Child 0 of row 11 stays visible, and its child 1 is shown only when
			// globales.sfxSwitch is on. Row 12 does the same with globales.musicSwitch. The print
			// logs the switch only when it is on.
			if (globales.sfxSwitch)		{
				print("SFX " + globales.sfxSwitch);
				this.transform.GetChild(11).gameObject.transform.GetChild(1).gameObject.SetActive(true);}
			else						{
				this.transform.GetChild(11).gameObject.transform.GetChild(1).gameObject.SetActive(false);
			}
			this.transform.GetChild(12).gameObject.SetActive(true);
			if (globales.musicSwitch) {
				this.transform.GetChild(12).gameObject.transform.GetChild(1).gameObject.SetActive(true);

			}
			else {
				this.transform.GetChild(12).gameObject.transform.GetChild(1).gameObject.SetActive(false);
			}
			this.transform.GetChild(13).gameObject.SetActive(false);
			this.transform.GetChild(14).gameObject.SetActive(false);
			this.transform.GetChild(15).gameObject.SetActive(false);
			this.transform.GetChild(16).gameObject.SetActive(false);
			// Child 17 (best label) appears once globales.maxDistance is greater than 20, so 21
			// shows it. At 20 or below there is no else, so it keeps the state the previous layout
			// left.
			if (globales.maxDistance > 20) {this.transform.GetChild(17).gameObject.SetActive(true);}
			this.transform.GetChild(18).gameObject.SetActive(false);
			this.transform.GetChild(19).gameObject.SetActive(false);
			this.transform.GetChild(20).gameObject.SetActive(false);
			this.transform.GetChild(21).gameObject.SetActive(false);
			this.transform.GetChild(22).gameObject.SetActive(false);
			this.transform.GetChild(23).gameObject.SetActive(false);
			this.transform.GetChild(24).gameObject.SetActive(false);
			this.transform.GetChild(25).gameObject.SetActive(false);
			this.transform.GetChild(26).gameObject.SetActive(false);
			this.transform.GetChild(27).gameObject.SetActive(false);
			this.transform.GetChild(28).gameObject.SetActive(false);
			this.transform.GetChild(29).gameObject.SetActive(false);
			this.transform.GetChild(30).gameObject.SetActive(false);
			this.transform.GetChild(31).gameObject.SetActive(false);
			this.transform.GetChild(32).gameObject.SetActive(false);
			this.transform.GetChild(33).gameObject.SetActive(false);
			this.transform.GetChild(34).gameObject.SetActive(false);
			this.transform.GetChild(35).gameObject.SetActive(false);
			this.transform.GetChild(36).gameObject.SetActive(false);
			this.transform.GetChild(37).gameObject.SetActive(false);
			// The reset row is hidden once globales.isReseted is true. Update still lets the
			// selection reach p3p whatever this flag holds, and changeMenu then colours a label
			// that is hidden.
			this.transform.GetChild(38).gameObject.SetActive(!globales.isReseted);
			this.transform.GetChild(40).gameObject.SetActive(false);
			this.transform.GetChild(41).gameObject.SetActive(false);
			this.transform.GetChild(42).gameObject.SetActive(false);
			this.transform.GetChild(43).gameObject.SetActive(false);
			// Child 44, whose label holds the howto text, is shown while globales.numberOfGames is
			// below 10, that is for values up to 9. From 10 on, there is no else, so it keeps the
			// state the previous layout set.
			if (globales.numberOfGames < 10) {
				this.transform.GetChild(44).gameObject.SetActive(true);
			}
			this.transform.GetChild(45).gameObject.SetActive(false);
			this.transform.GetChild(46).gameObject.SetActive(false);
			this.transform.GetChild(47).gameObject.SetActive(false);
			this.transform.GetChild(48).gameObject.SetActive(true);
			this.transform.GetChild(49).gameObject.SetActive(false);
			this.transform.GetChild(50).gameObject.SetActive(false);
			this.transform.GetChild(51).gameObject.SetActive(false);
			this.transform.GetChild(52).gameObject.SetActive(false);
		}

		//IN GAME
		if (gameControl.currentState == gameControl.State.INGAME) 
		{
			//Parenting
			this.transform.GetChild(0).gameObject.SetActive(false);
			this.transform.GetChild(1).gameObject.SetActive(true);

			// In-game layout: child 1 stays on, together with 4, 8, 24 (world label) and 42 (next
			// label). Child 17 follows the same maxDistance rule as the main menu.
			this.transform.GetChild(2).gameObject.SetActive(false);
			this.transform.GetChild(3).gameObject.SetActive(false);
			this.transform.GetChild(4).gameObject.SetActive(true);
			this.transform.GetChild(5).gameObject.SetActive(false);
			this.transform.GetChild(6).gameObject.SetActive(false);
			this.transform.GetChild(7).gameObject.SetActive(false);
			this.transform.GetChild(8).gameObject.SetActive(true);
			this.transform.GetChild(9).gameObject.SetActive(false);
			this.transform.GetChild(10).gameObject.SetActive(false);
			this.transform.GetChild(11).gameObject.SetActive(false);
			this.transform.GetChild(12).gameObject.SetActive(false);
			this.transform.GetChild(13).gameObject.SetActive(false);
			if (globales.controlsMode == 1) {this.transform.GetChild(14).gameObject.SetActive(false);}
			else {this.transform.GetChild(14).gameObject.SetActive(false);}
			this.transform.GetChild(15).gameObject.SetActive(false);
			this.transform.GetChild(16).gameObject.SetActive(false);
			if (globales.maxDistance > 20) {this.transform.GetChild(17).gameObject.SetActive(true);}
			if (globales.controlsMode == 1) {this.transform.GetChild(18).gameObject.SetActive(false);}
			else {this.transform.GetChild(18).gameObject.SetActive(false);}
			this.transform.GetChild(19).gameObject.SetActive(false);
			this.transform.GetChild(20).gameObject.SetActive(false);
			this.transform.GetChild(21).gameObject.SetActive(false);
			this.transform.GetChild(22).gameObject.SetActive(false);
			this.transform.GetChild(23).gameObject.SetActive(false);
			this.transform.GetChild(24).gameObject.SetActive(true);
			this.transform.GetChild(25).gameObject.SetActive(false);
			this.transform.GetChild(26).gameObject.SetActive(false);
			this.transform.GetChild(27).gameObject.SetActive(false);
			this.transform.GetChild(28).gameObject.SetActive(false);
			this.transform.GetChild(29).gameObject.SetActive(false);
			this.transform.GetChild(30).gameObject.SetActive(false);
			this.transform.GetChild(31).gameObject.SetActive(false);
			this.transform.GetChild(32).gameObject.SetActive(false);
			this.transform.GetChild(33).gameObject.SetActive(false);
			this.transform.GetChild(34).gameObject.SetActive(false);
			this.transform.GetChild(35).gameObject.SetActive(false);
			this.transform.GetChild(36).gameObject.SetActive(false);
			this.transform.GetChild(37).gameObject.SetActive(false);
			this.transform.GetChild(38).gameObject.SetActive(false);
			this.transform.GetChild(40).gameObject.SetActive(false);
			this.transform.GetChild(41).gameObject.SetActive(false);
			this.transform.GetChild(42).gameObject.SetActive(true);
			this.transform.GetChild(43).gameObject.SetActive(false);
			this.transform.GetChild(44).gameObject.SetActive(false);
			this.transform.GetChild(45).gameObject.SetActive(false);
			this.transform.GetChild(46).gameObject.SetActive(false);
			// Child 47 is shown when controlsMode is 1 and hidden for any other mode.
			if (globales.controlsMode == 1) {this.transform.GetChild(47).gameObject.SetActive(true);}
			else {this.transform.GetChild(47).gameObject.SetActive(false);}
			this.transform.GetChild(48).gameObject.SetActive(false);
			this.transform.GetChild(49).gameObject.SetActive(false);
			this.transform.GetChild(50).gameObject.SetActive(false);
			this.transform.GetChild(51).gameObject.SetActive(false);
		}

		//IN PAUSE
		if (gameControl.currentState == gameControl.State.PAUSE) 
		{
			//Parenting
			this.transform.GetChild(0).gameObject.SetActive(false);
			this.transform.GetChild(1).gameObject.SetActive(false);

			// Pause layout: child 9 (resume label), rows 11 and 12 with their switch indicators,
			// and the child 46 panel.
			this.transform.GetChild(2).gameObject.SetActive(false);
			this.transform.GetChild(3).gameObject.SetActive(false);
			this.transform.GetChild(4).gameObject.SetActive(false);
			this.transform.GetChild(5).gameObject.SetActive(false);
			this.transform.GetChild(6).gameObject.SetActive(false);
			this.transform.GetChild(7).gameObject.SetActive(false);
			this.transform.GetChild(8).gameObject.SetActive(false);
			this.transform.GetChild(9).gameObject.SetActive(true);
			this.transform.GetChild(10).gameObject.SetActive(false);
			this.transform.GetChild(11).gameObject.SetActive(true);

			if (globales.sfxSwitch)		{
				this.transform.GetChild(11).gameObject.transform.GetChild(1).gameObject.SetActive(true);}
			else						{
				this.transform.GetChild(11).gameObject.transform.GetChild(1).gameObject.SetActive(false);
			}
			this.transform.GetChild(12).gameObject.SetActive(true);
			if (globales.musicSwitch) {
				this.transform.GetChild(12).gameObject.transform.GetChild(1).gameObject.SetActive(true);

			}
			else {
				this.transform.GetChild(12).gameObject.transform.GetChild(1).gameObject.SetActive(false);
			}
			this.transform.GetChild(13).gameObject.SetActive(false);
			this.transform.GetChild(14).gameObject.SetActive(false);
			this.transform.GetChild(15).gameObject.SetActive(false);
			this.transform.GetChild(16).gameObject.SetActive(false);
			this.transform.GetChild(17).gameObject.SetActive(false);
			this.transform.GetChild(18).gameObject.SetActive(false);
			if (!globales.goldenVersion) {
				this.transform.GetChild(19).gameObject.SetActive(false);
			}
			else {
				this.transform.GetChild(19).gameObject.SetActive(false);
			}

			this.transform.GetChild(21).gameObject.SetActive(false);
			this.transform.GetChild(22).gameObject.SetActive(false);
			this.transform.GetChild(23).gameObject.SetActive(false);
			this.transform.GetChild(24).gameObject.SetActive(false);
			this.transform.GetChild(25).gameObject.SetActive(false);
			this.transform.GetChild(26).gameObject.SetActive(false);
			this.transform.GetChild(27).gameObject.SetActive(false);
			this.transform.GetChild(28).gameObject.SetActive(false);
			this.transform.GetChild(29).gameObject.SetActive(false);
			this.transform.GetChild(30).gameObject.SetActive(false);
			this.transform.GetChild(31).gameObject.SetActive(false);
			this.transform.GetChild(32).gameObject.SetActive(false);
			this.transform.GetChild(33).gameObject.SetActive(false);
			this.transform.GetChild(34).gameObject.SetActive(false);
			this.transform.GetChild(35).gameObject.SetActive(false);
			this.transform.GetChild(36).gameObject.SetActive(false);
			this.transform.GetChild(37).gameObject.SetActive(false);
			this.transform.GetChild(38).gameObject.SetActive(false);
			this.transform.GetChild(40).gameObject.SetActive(false);
			this.transform.GetChild(41).gameObject.SetActive(false);
			this.transform.GetChild(42).gameObject.SetActive(false);
			this.transform.GetChild(43).gameObject.SetActive(false);
			this.transform.GetChild(44).gameObject.SetActive(false);
			this.transform.GetChild(45).gameObject.SetActive(false);
			this.transform.GetChild(46).gameObject.SetActive(true);
			this.transform.GetChild(47).gameObject.SetActive(false);

			// Each case turns off children 0 to 2 of 46 and leaves child 3 alone, so child 3 keeps
			// its last state, for example the one set by the SETTINGS block. A controlsMode
			// outside 0 to 2 matches no case and leaves all four as they were.
			switch (globales.controlsMode)
			{
			case 0:
				this.transform.GetChild(46).gameObject.transform.GetChild(0).gameObject.SetActive(false);//up 
				this.transform.GetChild(46).gameObject.transform.GetChild(1).gameObject.SetActive(false);//left 
				this.transform.GetChild(46).gameObject.transform.GetChild(2).gameObject.SetActive(false);//right
				break;

			case 1:
				this.transform.GetChild(46).gameObject.transform.GetChild(0).gameObject.SetActive(false);
				this.transform.GetChild(46).gameObject.transform.GetChild(1).gameObject.SetActive(false);
				this.transform.GetChild(46).gameObject.transform.GetChild(2).gameObject.SetActive(false);
				break;

			case 2:
				this.transform.GetChild(46).gameObject.transform.GetChild(0).gameObject.SetActive(false);
				this.transform.GetChild(46).gameObject.transform.GetChild(1).gameObject.SetActive(false);
				this.transform.GetChild(46).gameObject.transform.GetChild(2).gameObject.SetActive(false);
				break;
			}
			this.transform.GetChild(48).gameObject.SetActive(false);
			this.transform.GetChild(49).gameObject.SetActive(false);
			this.transform.GetChild(50).gameObject.SetActive(false);
			this.transform.GetChild(51).gameObject.SetActive(false);
		}

		//IN SETTINGS
		if (gameControl.currentState == gameControl.State.SETTINGS) 
		{
			//Parenting
			this.transform.GetChild(0).gameObject.SetActive(false);
			this.transform.GetChild(1).gameObject.SetActive(false);

			// Settings layout: child 6 (ok label), rows 11 and 12 with their indicators, 38 unless
			// globales.isReseted is set, and the 46 panel with one control label picked below.
			this.transform.GetChild(2).gameObject.SetActive(false);
			this.transform.GetChild(3).gameObject.SetActive(false);
			this.transform.GetChild(4).gameObject.SetActive(false);
			this.transform.GetChild(5).gameObject.SetActive(false);
			this.transform.GetChild(6).gameObject.SetActive(true);
			this.transform.GetChild(7).gameObject.SetActive(false);
			this.transform.GetChild(8).gameObject.SetActive(false);
			this.transform.GetChild(9).gameObject.SetActive(false);
			this.transform.GetChild(10).gameObject.SetActive(false);
			this.transform.GetChild(11).gameObject.SetActive(true);

			if (globales.sfxSwitch)		{
				this.transform.GetChild(11).gameObject.transform.GetChild(1).gameObject.SetActive(true);}
			else						{
				this.transform.GetChild(11).gameObject.transform.GetChild(1).gameObject.SetActive(false);
			}
			this.transform.GetChild(12).gameObject.SetActive(true);
			if (globales.musicSwitch) {
				this.transform.GetChild(12).gameObject.transform.GetChild(1).gameObject.SetActive(true);

			}
			else {
				this.transform.GetChild(12).gameObject.transform.GetChild(1).gameObject.SetActive(false);
			}
			if (!globales.goldenVersion) {
				this.transform.GetChild(13).gameObject.SetActive(false);
			}
			else {
				this.transform.GetChild(13).gameObject.SetActive(false);
			}
			if (globales.controlsMode == 1) {this.transform.GetChild(14).gameObject.SetActive(false);}
			else {this.transform.GetChild(14).gameObject.SetActive(false);}
			this.transform.GetChild(15).gameObject.SetActive(false);
			this.transform.GetChild(16).gameObject.SetActive(false);
			this.transform.GetChild(17).gameObject.SetActive(false);
			if (globales.controlsMode == 1) {this.transform.GetChild(18).gameObject.SetActive(false);}
			else {this.transform.GetChild(18).gameObject.SetActive(false);}
			if (globales.goldenVersion) {
				this.transform.GetChild(19).gameObject.SetActive(false);}
			else {
				this.transform.GetChild(19).gameObject.SetActive(false);}
			this.transform.GetChild(21).gameObject.SetActive(false);
			this.transform.GetChild(22).gameObject.SetActive(false);
			this.transform.GetChild(23).gameObject.SetActive(false);
			this.transform.GetChild(24).gameObject.SetActive(false);
			this.transform.GetChild(25).gameObject.SetActive(false);
			this.transform.GetChild(26).gameObject.SetActive(false);
			this.transform.GetChild(27).gameObject.SetActive(false);
			this.transform.GetChild(28).gameObject.SetActive(false);
			this.transform.GetChild(29).gameObject.SetActive(false);
			this.transform.GetChild(30).gameObject.SetActive(false);
			this.transform.GetChild(31).gameObject.SetActive(false);
			this.transform.GetChild(32).gameObject.SetActive(false);
			this.transform.GetChild(33).gameObject.SetActive(false);
			this.transform.GetChild(34).gameObject.SetActive(false);
			this.transform.GetChild(35).gameObject.SetActive(false);
			this.transform.GetChild(36).gameObject.SetActive(false);
			this.transform.GetChild(37).gameObject.SetActive(false);
			// Same rule as the main menu's child 38, written as if/else: hidden after a reset,
			// shown before one.
			if (globales.isReseted) 	{
				this.transform.GetChild(38).gameObject.SetActive(false);
			}
			else 						{this.transform.GetChild(38).gameObject.SetActive(true);}
			this.transform.GetChild(40).gameObject.SetActive(false);
			this.transform.GetChild(41).gameObject.SetActive(false);
			this.transform.GetChild(42).gameObject.SetActive(false);
			this.transform.GetChild(43).gameObject.SetActive(false);
			this.transform.GetChild(44).gameObject.SetActive(false);
			this.transform.GetChild(45).gameObject.SetActive(false);
			this.transform.GetChild(46).gameObject.SetActive(true);
			if (globales.controlsMode == 1) {this.transform.GetChild(47).gameObject.SetActive(false);}
			else {this.transform.GetChild(47).gameObject.SetActive(false);}
			// For controlsMode 0, 1 or 2 this shows exactly one of the first three labels in 46
			// (acelero, buttons and touch, as filled in Start), and shows child 3, the controls
			// label, in each of those cases. For example, controlsMode 2 leaves only children 2
			// and 3 visible. Any other mode changes none of the four.
			switch (globales.controlsMode)
			{
			//up active
			case 0:
				this.transform.GetChild(46).gameObject.transform.GetChild(0).gameObject.SetActive(true);//up 
				this.transform.GetChild(46).gameObject.transform.GetChild(1).gameObject.SetActive(false);//left 
				this.transform.GetChild(46).gameObject.transform.GetChild(2).gameObject.SetActive(false);//right
				this.transform.GetChild(46).gameObject.transform.GetChild(3).gameObject.SetActive(true);//back
				break;
			//left active
			case 1:
				this.transform.GetChild(46).gameObject.transform.GetChild(0).gameObject.SetActive(false);
				this.transform.GetChild(46).gameObject.transform.GetChild(1).gameObject.SetActive(true);
				this.transform.GetChild(46).gameObject.transform.GetChild(2).gameObject.SetActive(false);
				this.transform.GetChild(46).gameObject.transform.GetChild(3).gameObject.SetActive(true);//back
				break;
					//right active
			case 2:
				this.transform.GetChild(46).gameObject.transform.GetChild(0).gameObject.SetActive(false);
				this.transform.GetChild(46).gameObject.transform.GetChild(1).gameObject.SetActive(false);
				this.transform.GetChild(46).gameObject.transform.GetChild(2).gameObject.SetActive(true);
				this.transform.GetChild(46).gameObject.transform.GetChild(3).gameObject.SetActive(true);//back
				break;
			}
			this.transform.GetChild(48).gameObject.SetActive(false);
			this.transform.GetChild(49).gameObject.SetActive(false);
			this.transform.GetChild(50).gameObject.SetActive(false);
			this.transform.GetChild(51).gameObject.SetActive(false);
			this.transform.GetChild(52).gameObject.SetActive(false);
		}

		//IN RESET
		if (gameControl.currentState == gameControl.State.RESET) 
		{
			//Parenting
			this.transform.GetChild(0).gameObject.SetActive(false);
			this.transform.GetChild(1).gameObject.SetActive(false);

			// Reset prompt layout: every listed index before 49 is hidden, and 49 to 52 are shown.
			this.transform.GetChild(2).gameObject.SetActive(false);
			this.transform.GetChild(3).gameObject.SetActive(false);
			this.transform.GetChild(4).gameObject.SetActive(false);
			this.transform.GetChild(5).gameObject.SetActive(false);
			this.transform.GetChild(6).gameObject.SetActive(false);
			this.transform.GetChild(7).gameObject.SetActive(false);
			this.transform.GetChild(8).gameObject.SetActive(false);
			this.transform.GetChild(9).gameObject.SetActive(false);
			this.transform.GetChild(10).gameObject.SetActive(false);
			this.transform.GetChild(11).gameObject.SetActive(false);
			this.transform.GetChild(12).gameObject.SetActive(false);
			this.transform.GetChild(13).gameObject.SetActive(false);
			this.transform.GetChild(14).gameObject.SetActive(false);
			this.transform.GetChild(15).gameObject.SetActive(false);
			this.transform.GetChild(16).gameObject.SetActive(false);
			this.transform.GetChild(17).gameObject.SetActive(false);
			this.transform.GetChild(18).gameObject.SetActive(false);
			this.transform.GetChild(19).gameObject.SetActive(false);
			this.transform.GetChild(21).gameObject.SetActive(false);
			this.transform.GetChild(22).gameObject.SetActive(false);
			this.transform.GetChild(23).gameObject.SetActive(false);
			this.transform.GetChild(24).gameObject.SetActive(false);
			this.transform.GetChild(25).gameObject.SetActive(false);
			this.transform.GetChild(26).gameObject.SetActive(false);
			this.transform.GetChild(27).gameObject.SetActive(false);
			this.transform.GetChild(28).gameObject.SetActive(false);
			this.transform.GetChild(29).gameObject.SetActive(false);
			this.transform.GetChild(30).gameObject.SetActive(false);
			this.transform.GetChild(31).gameObject.SetActive(false);
			this.transform.GetChild(32).gameObject.SetActive(false);
			this.transform.GetChild(33).gameObject.SetActive(false);
			this.transform.GetChild(34).gameObject.SetActive(false);
			this.transform.GetChild(35).gameObject.SetActive(false);
			this.transform.GetChild(36).gameObject.SetActive(false);
			this.transform.GetChild(37).gameObject.SetActive(false);
			this.transform.GetChild(38).gameObject.SetActive(false);
			this.transform.GetChild(40).gameObject.SetActive(false);
			this.transform.GetChild(41).gameObject.SetActive(false);
			this.transform.GetChild(42).gameObject.SetActive(false);
			this.transform.GetChild(43).gameObject.SetActive(false);
			this.transform.GetChild(44).gameObject.SetActive(false);
			this.transform.GetChild(45).gameObject.SetActive(false);
			this.transform.GetChild(46).gameObject.SetActive(false);
			// Hides label 1 inside 46 as well as 46 itself. The label stays off until the SETTINGS
			// block turns it back on for controlsMode 1.
			this.transform.GetChild(46).gameObject.transform.GetChild(1).gameObject.SetActive(false);
			this.transform.GetChild(47).gameObject.SetActive(false);
			this.transform.GetChild(48).gameObject.SetActive(false);
			// Child 50 holds the areyousure text. Children 51 and 52 are the two choices that
			// Update toggles and changeMenu colours.
			this.transform.GetChild(49).gameObject.SetActive(true);
			this.transform.GetChild(50).gameObject.SetActive(true);
			this.transform.GetChild(51).gameObject.SetActive(true);
			this.transform.GetChild(52).gameObject.SetActive(true);
		}

		//LEVEL UP
		if (gameControl.currentState == gameControl.State.LEVELUP) 
		{
			//Parenting
			this.transform.GetChild(0).gameObject.SetActive(false);
			this.transform.GetChild(1).gameObject.SetActive(false);

			// Level-up layout: only 35 (congrats label), 36 (ok2 label), 37 and 48 are shown, and
			// 39, 47 and 52 are left as they were.
			this.transform.GetChild(2).gameObject.SetActive(false);
			this.transform.GetChild(3).gameObject.SetActive(false);
			this.transform.GetChild(4).gameObject.SetActive(false);
			this.transform.GetChild(5).gameObject.SetActive(false);
			this.transform.GetChild(6).gameObject.SetActive(false);
			this.transform.GetChild(7).gameObject.SetActive(false);
			this.transform.GetChild(8).gameObject.SetActive(false);
			this.transform.GetChild(9).gameObject.SetActive(false);
			this.transform.GetChild(10).gameObject.SetActive(false);
			this.transform.GetChild(11).gameObject.SetActive(false);
			this.transform.GetChild(12).gameObject.SetActive(false);
			this.transform.GetChild(13).gameObject.SetActive(false);
			this.transform.GetChild(14).gameObject.SetActive(false);
			this.transform.GetChild(15).gameObject.SetActive(false);
			this.transform.GetChild(16).gameObject.SetActive(false);
			this.transform.GetChild(17).gameObject.SetActive(false);
			this.transform.GetChild(18).gameObject.SetActive(false);
			this.transform.GetChild(19).gameObject.SetActive(false);
			this.transform.GetChild(20).gameObject.SetActive(false);
			this.transform.GetChild(21).gameObject.SetActive(false);
			this.transform.GetChild(22).gameObject.SetActive(false);
			this.transform.GetChild(23).gameObject.SetActive(false);
			this.transform.GetChild(24).gameObject.SetActive(false);
			this.transform.GetChild(25).gameObject.SetActive(false);
			this.transform.GetChild(26).gameObject.SetActive(false);
			this.transform.GetChild(27).gameObject.SetActive(false);
			this.transform.GetChild(28).gameObject.SetActive(false);
			this.transform.GetChild(29).gameObject.SetActive(false);
			this.transform.GetChild(30).gameObject.SetActive(false);
			this.transform.GetChild(31).gameObject.SetActive(false);
			this.transform.GetChild(32).gameObject.SetActive(false);
			this.transform.GetChild(33).gameObject.SetActive(false);
			this.transform.GetChild(34).gameObject.SetActive(false);
			this.transform.GetChild(35).gameObject.SetActive(true);
			this.transform.GetChild(36).gameObject.SetActive(true);
			this.transform.GetChild(37).gameObject.SetActive(true);
			this.transform.GetChild(38).gameObject.SetActive(false);
			this.transform.GetChild(40).gameObject.SetActive(false);
			this.transform.GetChild(41).gameObject.SetActive(false);
			this.transform.GetChild(42).gameObject.SetActive(false);
			this.transform.GetChild(43).gameObject.SetActive(false);
			this.transform.GetChild(44).gameObject.SetActive(false);
			this.transform.GetChild(45).gameObject.SetActive(false);
			this.transform.GetChild(46).gameObject.SetActive(false);
			this.transform.GetChild(48).gameObject.SetActive(true);
			this.transform.GetChild(49).gameObject.SetActive(false);
			this.transform.GetChild(50).gameObject.SetActive(false);
			this.transform.GetChild(51).gameObject.SetActive(false);
		}

		//IN TUTORIAL
		if  (gameControl.currentState == gameControl.State.TUTORIAL)
		{
			//Parenting
			this.transform.GetChild(0).gameObject.SetActive(false);
			this.transform.GetChild(1).gameObject.SetActive(false);

			this.transform.GetChild(2).gameObject.SetActive(false);
			this.transform.GetChild(3).gameObject.SetActive(false);
			this.transform.GetChild(4).gameObject.SetActive(false);
			this.transform.GetChild(5).gameObject.SetActive(false);
			this.transform.GetChild(6).gameObject.SetActive(false);
			this.transform.GetChild(7).gameObject.SetActive(false);
			this.transform.GetChild(8).gameObject.SetActive(false);
			this.transform.GetChild(9).gameObject.SetActive(false);
			this.transform.GetChild(10).gameObject.SetActive(false);
			this.transform.GetChild(11).gameObject.SetActive(false);
			this.transform.GetChild(12).gameObject.SetActive(false);
			this.transform.GetChild(13).gameObject.SetActive(false);
			this.transform.GetChild(14).gameObject.SetActive(false);
			this.transform.GetChild(15).gameObject.SetActive(false);
			this.transform.GetChild(16).gameObject.SetActive(false);
			this.transform.GetChild(17).gameObject.SetActive(false);
			this.transform.GetChild(18).gameObject.SetActive(false);
			this.transform.GetChild(19).gameObject.SetActive(false);
			this.transform.GetChild(20).gameObject.SetActive(false);
			this.transform.GetChild(21).gameObject.SetActive(false);
			this.transform.GetChild(22).gameObject.SetActive(false);
			this.transform.GetChild(23).gameObject.SetActive(false);
			this.transform.GetChild(24).gameObject.SetActive(false);
			this.transform.GetChild(25).gameObject.SetActive(false);
			this.transform.GetChild(26).gameObject.SetActive(false);
			this.transform.GetChild(27).gameObject.SetActive(false);
			this.transform.GetChild(28).gameObject.SetActive(false);
			this.transform.GetChild(29).gameObject.SetActive(false);
			this.transform.GetChild(30).gameObject.SetActive(false);
			this.transform.GetChild(31).gameObject.SetActive(false);
			this.transform.GetChild(32).gameObject.SetActive(false);
			this.transform.GetChild(33).gameObject.SetActive(false);
			this.transform.GetChild(34).gameObject.SetActive(false);
			this.transform.GetChild(35).gameObject.SetActive(false);
			// Tutorial layout: shows 36 (ok2 label) and 45 (tutorial text), and leaves 39, 47 and
			// 52 as they were.
			this.transform.GetChild(36).gameObject.SetActive(true);
			this.transform.GetChild(37).gameObject.SetActive(false);
			this.transform.GetChild(38).gameObject.SetActive(false);
			this.transform.GetChild(40).gameObject.SetActive(false);
			this.transform.GetChild(41).gameObject.SetActive(false);
			this.transform.GetChild(42).gameObject.SetActive(false);
			this.transform.GetChild(43).gameObject.SetActive(false);
			this.transform.GetChild(44).gameObject.SetActive(false);
			this.transform.GetChild(45).gameObject.SetActive(true);
			this.transform.GetChild(46).gameObject.SetActive(false);
			this.transform.GetChild(48).gameObject.SetActive(false);
			this.transform.GetChild(49).gameObject.SetActive(false);
			this.transform.GetChild(50).gameObject.SetActive(false);
			this.transform.GetChild(51).gameObject.SetActive(false);
		}
	}

	public void buyNoAds()
	{
	}

	/// <summary>
	/// Plays the shared button clip through the static SoundManager. Update calls it on every
	/// selection step.
	/// </summary>
	public void buttonsnd()
	{
		SoundManager.playButtonClip();
	}

	public void restoreTransactions()
	{
	}
}
