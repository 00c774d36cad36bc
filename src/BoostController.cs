/*
 * Runs the pre-game boost shop. Awake pauses time, limits UI events to layer 15 and loads from
 * PlayerPrefs the remaining uses of each boost and the slot assignments. Clicks forwarded from
 * BoostItem and BoostSlot add or remove boosts and keep a running cost. BoostToGame debits that
 * cost in gold, saves slots and uses, restores time and the layer-9 UI mask, hides the shop and
 * starts the game. Gold comes from Unibiller, and the balance label refreshes after purchases.
 */
using UnityEngine;

public class BoostController : MonoBehaviour
{
	public GameLogic gameLogic;
	
	/// <summary>
	/// Each entry holds a 1-based boost number, with 0 for an empty slot.
	/// </summary>
	int[] slots;
	/// <summary>
	/// Remaining uses per boost, read from "boost1", "boost2"…; 0 means it must be bought.
	/// </summary>
	int[] boosts;

	public BoostSlot[] mSlots;
	public BoostItem[] mBoosts;
	
	public UILabel balanceLabel;
	public UILabel costLabel;
	/// <summary>
	/// Total price of boosts slotted during this visit; it starts at 0.
	/// </summary>
	int cost;
	
	public UILabel boostDesc;

	void Awake ()
	{
		// Mathf.Pow(2, 15) is 32768, the mask bit for layer 15 only.
		gameLogic.uCam.eventReceiverMask = (int)Mathf.Pow(2, 15);
		Time.timeScale = 0;

		InitBoosts();
	}
	
	void OnEnable()
	{
		Unibiller.onPurchaseComplete += onPurchased;
	}
	
	void OnDisable()
	{
		Unibiller.onPurchaseComplete -= onPurchased;
	}
	
	void Start()
	{
    	if (!AllData.storeOn)
			Unibiller.Initialise();
		
		balanceLabel.text = string.Format("{0:n0}", Unibiller.GetCurrencyBalance("gold"));
		costLabel.text = string.Format("{0:n0}", cost);
	}

	void BoostToGame ()
	{
		if (Unibiller.GetCurrencyBalance("gold") < cost)
		{
			boostDesc.text = Localization.Localize("Not enough gold.");
			return;
		}

		Unibiller.DebitBalance("gold", cost);

		gameLogic.uCam.eventReceiverMask = (int) Mathf.Pow(2, 9);
		Time.timeScale = 1;

		SaveSlots();

		gameObject.active = false;

		gameLogic.StartGame();
	}

	void SaveSlots ()
	{
		for (int i = 0; i < slots.Length; i++)
		{
			PlayerPrefs.SetInt("slot" + (i + 1), slots[i]);
			if (slots[i] > 0)
			{
				// A newly bought boost is stored as 2, which is three uses minus this game's. An
				// owned one drops by one, for example 1 to 0, and its slot is then cleared at the
				// next InitBoosts.
				if (boosts[slots[i] - 1] == 0)
					PlayerPrefs.SetInt("boost" + slots[i], 2);
				else
					PlayerPrefs.SetInt("boost" + slots[i], boosts[slots[i] - 1] - 1);
				// Passes the zero-based boost index.
				gameLogic.AddBoost(slots[i] - 1);
			}
		}
		gameLogic.pc.Boost();
	}
	
	void InitBoosts ()
	{
		boosts = new int[mBoosts.Length];
		slots = new int[mSlots.Length];

		for (int i = 0; i < mBoosts.Length; i++)
		{
			boosts[i] = PlayerPrefs.GetInt("boost" + (i + 1));
			if (boosts[i] > 0)
				mBoosts[i].Show(false);
			else
				mBoosts[i].Show(true);
		}

		for (int i = 0; i < mSlots.Length; i++)
		{
			slots[i] = PlayerPrefs.GetInt("slot" + (i + 1));
			if (slots[i] > 0)
			{
				// A slot pointing at a boost with no uses left is emptied and saved at once.
				if (boosts[slots[i] - 1] == 0)
				{
					slots[i] = 0;
					PlayerPrefs.SetInt("slot" + (i + 1), 0);
					mSlots[i].Show(false);
				}
				else
				{
					mSlots[i].Show(true);
					mSlots[i].SetTexture(mBoosts[slots[i] - 1].icon);
					mSlots[i].SetProgress(boosts[slots[i] - 1]);
					// Boost 3 raises the life bar to 100, and removing it sets the bar back to 60.
					if (slots[i] == 3)
						gameLogic.UpdateLifeBar(100);
				}
			}
			else
				mSlots[i].Show(false);
		}
	}
	
	public void	SelectSlot (int index)
	{
		if (slots[index] > 0)
		{
			// Slots holding an already owned boost can't be cleared; only ones paid this visit are
			// refunded.
			if (boosts[slots[index] - 1] > 0)
				return;
			
			mSlots[index].Show(false);
			mBoosts[slots[index] - 1].Show(true);

			cost -= mBoosts[slots[index] - 1].price;
			costLabel.text = string.Format("{0:n0}", cost);
			
			if (slots[index] == 3)
				gameLogic.UpdateLifeBar(60);
			
			slots[index] = 0;
		}
	}
	
	public void	SelectBoost (int index)
	{
		// Boosts 4 and 5 stay locked until the "Player1" and "Player2" prefs are nonzero.
		if (index == 3 && PlayerPrefs.GetInt("Player1") == 0)
		{
			boostDesc.text = Localization.Localize("Desc1");
			return;
		}
			
		if (index == 4 && PlayerPrefs.GetInt("Player2") == 0)
		{
			boostDesc.text = Localization.Localize("Desc2");
			return;
		}

		boostDesc.text = Localization.Localize("Boost" + (index + 1));
		
		if (boosts[index] > 0)
			return;
		
		bool b = false;
		// Clicking a boost already in a slot removes it and refunds its price. Otherwise it goes
		// into the first empty slot at full progress. With no empty slot, nothing happens.
		for (int i = 0; i < slots.Length; i++)
		{
			if (slots[i] - 1 == index)
			{
				b = true;
				mSlots[i].Show(false);
				mBoosts[index].Show(true);
				cost -= mBoosts[index].price;
				costLabel.text = string.Format("{0:n0}", cost);
				slots[i] = 0;
				if (index == 2)
					gameLogic.UpdateLifeBar(60);
				break;
			}
		}
		
		if (!b)
		{
			for (int i = 0; i < slots.Length; i++)
			{
				if (slots[i] == 0)
				{
					slots[i] = index + 1;
					mSlots[i].Show(true);
					mSlots[i].SetTexture(mBoosts[index].icon);
					mSlots[i].SetProgress(3);
					mBoosts[index].Show(false);
					cost += mBoosts[index].price;
					costLabel.text = string.Format("{0:n0}", cost);
					if (index == 2)
						gameLogic.UpdateLifeBar(100);
					break;
				}
			}
		}
	}
	
	void AddCoin ()
	{
		Unibiller.initiatePurchase("com.talreren.zombie.coin1");
	}

	void onPurchased(PurchasableItem item)
	{
		// Skips the update once this component has been destroyed.
		if (!this)
			return;
		balanceLabel.text = string.Format("{0:n0}", Unibiller.GetCurrencyBalance("gold"));
	}
	
}
