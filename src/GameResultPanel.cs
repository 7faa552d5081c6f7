/*
 * Drives the end-of-stage panel: it sets the result and gold labels, picks which buttons show for
 * normal and challenge play, and on a normal win deals three reward cards with a DOTween sequence.
 * A picked card pays out through Status or BMInventory, and then another deal is offered for 1000
 * gold or an ad. Children are found by name. Awake clones Reward_1 into Reward_2 and Reward_3 and
 * gives each child whose name parses as a GameResultButton.ButtonType that type.
 */
using UnityEngine;
using DG.Tweening;

public class GameResultPanel : MonoBehaviour
{
	/// <summary>
	/// The three cards plus Exit and Retry, space separated for ShowOnly.
	/// </summary>
	const string cards = "Reward_1 Reward_2 Reward_3 Exit Retry";
	World.RewardItem[] rewards;
	int gold;

	void Awake()
	{
		for (int i = 2; i < 4; i++)
		{
			Transform t = Instantiate(transform.Find("Reward_1").gameObject).transform;
			t.name = "Reward_" + i;
			t.parent = transform;
			// x = 300*i - 600 puts Reward_2 at 0 and Reward_3 at 300.
			t.localPosition = new Vector3(300 * i - 600, 0, 0);
		}
		foreach (Transform t in transform)
			if (System.Enum.TryParse(t.name, out GameResultButton.ButtonType type))
				t.GetComponent<GameResultButton>().button_type = type;
	}

	GameResultButton Card(int i)
	{
		return transform.Find("Reward_" + (i + 1)).GetComponent<GameResultButton>();
	}

	void ShowOnly(string names)
	{
		foreach (Transform t in transform)
			t.gameObject.SetActive((" Result Gold " + names + " ").Contains(" " + t.name + " "));
	}

	public void Show(bool win, int gold, bool challenge, World.RewardItem[] rewards)
	{
		this.gold = gold;
		transform.Find("Result").GetComponent<UILabel>().text = BMLocalize.GetText(win ? "StageClear" : "StageFailed");
		transform.Find("Gold").GetComponent<UILabel>().text = gold.ToString("n0");
		ShowOnly(challenge ? (win ? "Chal_Continue Chal_Stop" : "Chal_Revive Chal_Exit") : "Exit Retry");
		// The gold label is hidden only for a normal loss.
		transform.Find("Gold").gameObject.SetActive(win || challenge);
		if (win && !challenge)
			Deal(rewards);
	}

	// AppearItem waits a frame for the cards' Start.
	void Deal(World.RewardItem[] items)
	{
		rewards = items;
		ShowOnly(cards);
		// Kills the earlier deal's sequence by its id, so a deal from Again doesn't run alongside
		// old callbacks.
		DOTween.Kill(this);
		Sequence seq = DOTween.Sequence().SetId(this);
		for (int i = 0; i < 3; i++)
		{
			// Each card shuffles to the next card's position, wrapping from the third to the
			// first; that position is read when the callback fires.
			GameResultButton card = Card(i), next = Card((i + 1) % 3);
			card.InitItem();
			// items needs at least three entries.
			card.SetInfo(items[i]);
			card.DeActivateSelection();
			// Timeline: appear at 0.1 s, hide at 1 s, shuffle at 1.5 s, picking enabled at 2.5 s.
			seq.InsertCallback(0.1f, () => card.AppearItem(0.5f));
			seq.InsertCallback(1f, () => card.HideItem(0.5f));
			seq.InsertCallback(1.5f, () => card.Shuffle(1f, next.transform.localPosition));
			seq.InsertCallback(2.5f, card.ActivateSelection);
		}
	}

	void Again()
	{
		Deal(MonoSingleton<World>.instance.NewRewards());
	}

	public void RewardSelected(int index)
	{
		for (int i = 0; i < 3; i++)
		{
			Card(i).DeActivateSelection();
			Card(i).ShowSelection(rewards[i], i == index, 0.5f, gold);
		}
		World.RewardItem r = rewards[index];
		int type = (int)r.type; // gold, exp, monster, item, block
		BMInventory inven = MonoSingleton<BMInventory>.instance;
		// Types 0-2 pay stage gold times that tier's multiplier (gold 1000 as type 1 gives 1500).
		// Types 3-5 become UseItemType 1-3 by subtracting 2.
		if (type < 3)
			MonoSingleton<Status>.instance.AddGold(Mathf.FloorToInt(gold * new[] { GameProperty.Gold_A_Multiply, GameProperty.Gold_B_Multiply, GameProperty.Gold_C_Multiply }[type]));
		else if (type < 6)
			inven.AddUseItem((UseItemType)(type - 2), 1);
		else if (type == 6)
			inven.AddMonster(r.id);
		else if (type == 7)
			inven.AddItem(r.id);
		else
			inven.AddBlock(r.block_type, r.block_number);
		// The cards stay up and the OneMoreReward and Ads buttons join them.
		ShowOnly(cards + " OneMoreReward Ads");
	}

	/// <summary>
	/// Gold is checked only when OK is pressed, and paid runs only after the 1000 is removed;
	/// Cancel does nothing.
	/// </summary>
	void Pay(string key, System.Action paid)
	{
		Status status = MonoSingleton<Status>.instance;
		MonoSingleton<Panels>.instance.GoldGemOkCancelMsg(BMLocalize.GetText(key), 1000, 0, () =>
		{
			if (status.GetGold() < 1000)
				MonoSingleton<Panels>.instance.Msg(BMLocalize.GetText("NotEnoughGolds"));
			else
			{
				status.RemoveGold(1000);
				paid();
			}
		}, null);
	}

	public void OneMoreReward()
	{
		Pay("OneMoreRewardMsg", Again);
	}

	public void StartAds()
	{
		Advertisement.Show(Again);
	}

	public void Exit()
	{
		gameObject.SetActive(false);
		MonoSingleton<Panels>.instance.ShowPanel("Panel_Lobby");
	}

	public void Retry()
	{
		MonoSingleton<World>.instance.NextStage(0);
	}

	public void Chal_Continue()
	{
		MonoSingleton<World>.instance.NextStage(1);
	}

	public void Chal_Stop()
	{
		// Stopping a challenge banks the World's chal_gold before leaving.
		MonoSingleton<Status>.instance.AddGold(MonoSingleton<World>.instance.chal_gold);
		Exit();
	}

	public void Chal_Revive()
	{
		// A paid revive replays through Retry.
		Pay("ReviveMsg", Retry);
	}

	public void Chal_Exit()
	{
		Exit();
	}
}
