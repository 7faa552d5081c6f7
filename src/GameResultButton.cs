/*
 * Drives one button on the game-result panel. A click is sent, by the button's configured type, to
 * the matching GameResultPanel action. Reward buttons also animate a card with an "item" face and
 * a "cover" face: it fades in, flips between faces, shuffles out and back, and reveals a
 * description. The flip and shuffle sequences use this component as their tween id, so SetInfo's
 * DOTween.Kill(this) can stop them before the card is refilled. Start records the resting position
 * that later animations return to.
 */
using UnityEngine;
using DG.Tweening;

public class GameResultButton : MonoBehaviour {

	public enum ButtonType {
		Exit,
		Reward_1,
		Reward_2,
		Reward_3,
		OneMoreReward,
		Retry,
		Chal_Continue,
		Chal_Stop,
		Ads,
		Chal_Revive,
		Chal_Exit
	}
	/// <summary>
	/// Chooses the branch OnClick takes; Reward_1, Reward_2 and Reward_3 pass indices 0, 1 and 2 to
	/// RewardSelected.
	/// </summary>
	public ButtonType button_type;
	
	/// <summary>
	/// Home position captured in Start; AppearItem snaps back to it and Shuffle returns to it, so
	/// both rely on Start having run first.
	/// </summary>
	private Vector3 cur_local_pos;
	
	private void Start() {
		this.cur_local_pos = this.transform.localPosition;
	}
	
	private void Update() {
	}
	
	private void OnClick()
	{
		// Each case looks up "Panel_GameResult" again by name instead of caching it, so the click
		// always reaches whichever panel object Panels currently returns.
		switch(this.button_type) {
		case ButtonType.Exit:
			MonoSingleton<Panels>.instance.GetPanel("Panel_GameResult").GetComponent<GameResultPanel>().Exit();
			break;
		case ButtonType.Retry:
			MonoSingleton<Panels>.instance.GetPanel("Panel_GameResult").GetComponent<GameResultPanel>().Retry();
			break;				
		case ButtonType.Reward_1:
			// Reward clicks are ignored while the collider is disabled, for example right after
			// AppearItem calls DeActivateSelection, until ActivateSelection runs.
			if(this.GetComponent<BoxCollider>().enabled) {
				MonoSingleton<Panels>.instance.GetPanel("Panel_GameResult").GetComponent<GameResultPanel>().RewardSelected(0);
			}
			break;
		case ButtonType.Reward_2:
			if(this.GetComponent<BoxCollider>().enabled) {
				MonoSingleton<Panels>.instance.GetPanel("Panel_GameResult").GetComponent<GameResultPanel>().RewardSelected(1);
			}
			break;
		case ButtonType.Reward_3:
			if(this.GetComponent<BoxCollider>().enabled) {
				MonoSingleton<Panels>.instance.GetPanel("Panel_GameResult").GetComponent<GameResultPanel>().RewardSelected(2);
			}
			break;	
		case ButtonType.OneMoreReward:
			MonoSingleton<Panels>.instance.GetPanel("Panel_GameResult").GetComponent<GameResultPanel>().OneMoreReward();
			break;
		case ButtonType.Chal_Continue:
			MonoSingleton<Panels>.instance.GetPanel("Panel_GameResult").GetComponent<GameResultPanel>().Chal_Continue();
			break;
		case ButtonType.Chal_Stop:
			MonoSingleton<Panels>.instance.GetPanel("Panel_GameResult").GetComponent<GameResultPanel>().Chal_Stop();
			break;
		case ButtonType.Chal_Revive:
			MonoSingleton<Panels>.instance.GetPanel("Panel_GameResult").GetComponent<GameResultPanel>().Chal_Revive();
			break;
		case ButtonType.Chal_Exit:
			MonoSingleton<Panels>.instance.GetPanel("Panel_GameResult").GetComponent<GameResultPanel>().Chal_Exit();
			break;
		case ButtonType.Ads:
			MonoSingleton<Panels>.instance.GetPanel("Panel_GameResult").GetComponent<GameResultPanel>().StartAds();
			break;
		}
	}

	/// <summary>
	/// Hides all three children and resets both face rotations, so a later flip starts from flat,
	/// unrotated faces.
	/// </summary>
	public void InitItem() {
		this.transform.Find ("item").gameObject.SetActive (false);
		this.transform.Find ("cover").gameObject.SetActive (false);
		this.transform.Find ("desc").gameObject.SetActive (false);
		Transform item_trans = this.transform.Find ("item");
		Transform cover_trans = this.transform.Find ("cover");

		item_trans.localRotation = Quaternion.identity;
		cover_trans.localRotation = Quaternion.identity;
	}

	public void SetInfo (World.RewardItem reward_item) {
		// Stops any flip, shuffle or reveal sequence tagged with this id, so a pending callback
		// cannot swap faces or rewrite the label after the new reward is set.
		DOTween.Kill (this);
		
		IconInfo icon_info_cs = this.transform.Find ("item").Find ("icon").GetComponent<IconInfo> ();
		icon_info_cs.EnableBorder (true);
		// Resets to grade 1 with the icon shown and gold hidden; gold rewards then swap to the
		// gold child, and any type not listed keeps these defaults with the previous sprite.
		icon_info_cs.SetGrade (1);
		this.transform.Find ("item").Find ("icon").gameObject.SetActive (true);
		this.transform.Find ("item").Find ("gold").gameObject.SetActive (false);
	
		switch (reward_item.type) {
		case RewardItemType.Gold_A:
		case RewardItemType.Gold_B:
		case RewardItemType.Gold_C:
				this.transform.Find ("item").Find ("icon").gameObject.SetActive (false);
				this.transform.Find ("item").Find ("gold").gameObject.SetActive (true);
			break;
		
		case RewardItemType.Exp_A:
				icon_info_cs.SetIcon(GameProperty.GetUseItemSpriteName(UseItemType.Exp_A));
			break;
		case RewardItemType.Exp_B:
				icon_info_cs.SetIcon(GameProperty.GetUseItemSpriteName(UseItemType.Exp_B));
			break;
		case RewardItemType.Exp_C:
				icon_info_cs.SetIcon(GameProperty.GetUseItemSpriteName(UseItemType.Exp_C));
			break;
		
		case RewardItemType.Monster:
				icon_info_cs.SetIcon("main_monster");
				icon_info_cs.SetGrade(MonoSingleton<DataTable>.instance.GetMonsterGrade(reward_item.id));
			break;
		
		case RewardItemType.Item:
				icon_info_cs.SetIcon(MonoSingleton<DataTable>.instance.GetItemSpriteName(reward_item.id));
				icon_info_cs.SetGrade(MonoSingleton<DataTable>.instance.GetItemGrade(reward_item.id));
			break;
		
		case RewardItemType.Block:
				icon_info_cs.SetIcon(reward_item.block_type.ToString());
				icon_info_cs.SetGrade(GameProperty.GetBlockGrade(reward_item.block_type));
			break;
		}
	}
	
	/// <summary>
	/// Snaps home, shows the item face and disables selection, then fades the widget alpha from 0
	/// to 1 over time; this fade carries no id, so Kill(this) does not stop it.
	/// </summary>
	public void AppearItem(float time) {
		this.transform.localPosition = this.cur_local_pos;
		this.transform.Find ("item").gameObject.SetActive (true);
		this.transform.Find ("cover").gameObject.SetActive (false);
		this.transform.Find ("desc").gameObject.SetActive (false);
		this.DeActivateSelection ();

        UIWidget widget = base.GetComponent<UIWidget>();
        widget.alpha = 0f;
        
        DOTween.To(() => widget.alpha, x => widget.alpha = x, 1f, time);
    }
	
	public void HideItem(float time) {
		Transform item_trans = this.transform.Find ("item");
		Transform cover_trans = this.transform.Find ("cover");
        
		item_trans.localRotation = Quaternion.identity;
		cover_trans.localRotation = Quaternion.identity;
		item_trans.gameObject.SetActive (true);
		cover_trans.gameObject.SetActive (false);
		
		Sequence mySequence = DOTween.Sequence ();
		// The flip turns the item to 89 degrees, edge-on, over half of time, swaps faces, then
		// turns the cover from -89 back to identity via From(); with time 1 each half takes 0.5
		// seconds.
		mySequence.Append (item_trans.DOLocalRotate (new Vector3 (0, 89, 0), time * 0.5f));
		mySequence.AppendCallback (delegate {
			item_trans.gameObject.SetActive (false);
			cover_trans.gameObject.SetActive (true);
		});
		// From() makes -89 the start value and the current identity rotation the end value, which
		// is why rotations are reset to identity just above.
		mySequence.Append (cover_trans.DOLocalRotate (new Vector3 (0, -89, 0), time * 0.5f).From());
		
		mySequence.SetId (this);
	}

	public void Shuffle(float time, Vector3 target_local_pos) {
		float stop_time = 0.25f;
		// Splits time into an outward move, a fixed 0.25 pause and a return move; time 1.25 gives
		// move_time 0.5, for 0.5 + 0.25 + 0.5 = 1.25 in total.
		float move_time = (time - stop_time) * 0.5f;

		// When time is below 0.25 the moves are clamped to zero length, so the card jumps out,
		// waits 0.25 and jumps back, taking longer than time.
		if (move_time < 0) {
			move_time = 0;
		}

		Sequence mySequence = DOTween.Sequence ();
		mySequence.Append (this.transform.DOLocalMove (target_local_pos, move_time).SetEase (Ease.OutCubic));
		mySequence.AppendInterval (stop_time);
		mySequence.Append (this.transform.DOLocalMove (this.cur_local_pos, move_time).SetEase (Ease.OutCubic));
		mySequence.SetId (this);
	}
	
	public void ActivateSelection () {
		this.GetComponent<BoxCollider> ().enabled = true;
	}
	
	public void DeActivateSelection () {
		this.GetComponent<BoxCollider> ().enabled = false;
	}
	
	/// <summary>
	/// Sets alpha at once; a fade started by AppearItem that is still running will keep overwriting
	/// this value.
	/// </summary>
	public void SetAlpha (float alpha) {
		UIWidget widget = this.GetComponent<UIWidget>();
		widget.alpha = alpha;
	}
    
    /// <summary>
    /// Reverse of HideItem: the cover turns edge-on, the faces swap, then the item turns in from 89
    /// degrees; gold is the base amount that the gold multipliers scale.
    /// </summary>
    public void ShowSelection(World.RewardItem reward_item, bool selected, float time, int gold) {
        Transform item_trans = this.transform.Find ("item");
        Transform cover_trans = this.transform.Find ("cover");

        item_trans.localRotation = Quaternion.identity;
        cover_trans.localRotation = Quaternion.identity;
        cover_trans.gameObject.SetActive (true);
        item_trans.gameObject.SetActive (false);
        
        Sequence mySequence = DOTween.Sequence ();
        mySequence.Append (cover_trans.DOLocalRotate (new Vector3 (0, -89, 0), time * 0.5f));
        mySequence.AppendCallback (delegate {
            cover_trans.gameObject.SetActive (false);
            item_trans.gameObject.SetActive (true);
        });
        mySequence.Append (item_trans.DOLocalRotate (new Vector3 (0, 89, 0), time * 0.5f).From());
        
        // Only the selected card shows a description, and because the callback is appended after
        // the flip, the text appears once the item face is fully turned.
        if (selected) {
            mySequence.AppendCallback (delegate {

                UILabel label = this.transform.Find ("desc").GetComponent<UILabel>();
                label.gameObject.SetActive(true);
                label.color = Color.white;
                
                int trans_gold = 0;
                switch (reward_item.type) {
                case RewardItemType.Gold_A:
                    // The scaled gold is floored to an int; if gold were 1000 with a multiplier of
                    // 1.5 the label would read 1,500, using n0's culture-dependent grouping.
                    trans_gold = Mathf.FloorToInt(gold * GameProperty.Gold_A_Multiply);
                    label.text = string.Format("{0:n0}", trans_gold);
                    break;
                case RewardItemType.Gold_B:
                    trans_gold = Mathf.FloorToInt(gold * GameProperty.Gold_B_Multiply);
                    label.text = string.Format("{0:n0}", trans_gold);
                    break;
                case RewardItemType.Gold_C:
                    trans_gold = Mathf.FloorToInt(gold * GameProperty.Gold_C_Multiply);
                    label.text = string.Format("{0:n0}", trans_gold);
                    break;

                case RewardItemType.Exp_A:
                    label.text = GameProperty.Exp_A_Amount.ToString() + " Exp Up";
                    break;
                case RewardItemType.Exp_B:
                    label.text = GameProperty.Exp_B_Amount.ToString() + " Exp Up";
                    break;
                case RewardItemType.Exp_C:
                    label.text = GameProperty.Exp_C_Amount.ToString() + " Exp Up";
                    break;
                    
                // Monster and item labels are tinted by grade colour, while gold and exp labels
                // stay white as set above.
                case RewardItemType.Monster:
                    int monster_id = reward_item.id;
                    string monster_name = MonoSingleton<DataTable>.instance.GetMonsterName(monster_id);
                    int monster_grade = MonoSingleton<DataTable>.instance.GetMonsterGrade(monster_id);
                    label.text = monster_name;
                    label.color = GameProperty.GetGradeColor(monster_grade);
                    break;

                case RewardItemType.Item:
                    int item_id = reward_item.id;
                    string item_name = MonoSingleton<DataTable>.instance.GetItemName(item_id);
                    int item_grade = MonoSingleton<DataTable>.instance.GetItemGrade(item_id);
                    label.text = item_name;
                    label.color = GameProperty.GetGradeColor(item_grade);
                    break;

                case RewardItemType.Block:
                    // Block labels show the count before the name, so a block_number of 3 reads "3
                    // " followed by the block name.
                    label.text = reward_item.block_number.ToString() + " " + GameProperty.GetBlockName(reward_item.block_type);                    
                    label.color = GameProperty.GetGradeColor(GameProperty.GetBlockGrade(reward_item.block_type));
                    break;
                }
            });
        }
        
        // Tagging the sequence lets SetInfo's Kill cancel an unfinished reveal together with its
        // pending label callback.
        mySequence.SetId (this);
    }
}
