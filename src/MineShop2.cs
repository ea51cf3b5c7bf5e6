/*
 * Runs an in-game shop: product models are spawned once, scrolled and auto-centred each frame, and
 * the model nearest the centre becomes the selection whose title, description, prices and owned
 * count are shown. Pressing buy or sell leaves browsing mode and opens a confirmation panel with
 * an amount slider. ConfirmBuy or ConfirmSell then move gold and item counts on
 * playerMain.currentPlayer and show a result dialog. The field cnt is shared state: Update leaves
 * it on the selected index when it returns on a button press, and the later coroutines read
 * products[cnt] through it. Start disables the component, so Update runs only after StartShop
 * enables it.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
public class MineShop2 : MonoBehaviour
{
	/// <summary>
	/// Loop index over transportarray in Update. After a buy or sell press it stays on the chosen
	/// product's index, which the confirm coroutines and the slider prompt use to pick
	/// products[cnt].
	/// </summary>
	private int cnt;

	private int lastCnt;

	private string lastLang;

	private PlayerMain playerMain;

	/// <summary>
	/// Panel currently shown over the shop, either confirmBuySell or dialogWindow. ResetShop parks
	/// it at y 2 and sets it to null, which the confirm coroutines test after their one-second
	/// wait.
	/// </summary>
	public Transform instance;

	/// <summary>
	/// True while the confirmation panel is for buying and false for selling. It chooses the prompt
	/// wording, the half price for selling, and whether ConfirmBuy or ConfirmSell runs.
	/// </summary>
	private bool buy;

	private string selectedItem;

	private GameMain gameMain;

	/// <summary>
	/// Debounce flag: each handled touch clears it, and only a frame with no key held and no
	/// touches sets it again, so one press triggers one action.
	/// </summary>
	private bool menuReady;

	/// <summary>
	/// Catalogue read in order: entry i is shown by transportarray[i], and productTitle picks the
	/// player field in the buy, sell and count methods.
	/// </summary>
	public productobject[] products;

	/// <summary>
	/// Spawned models, filled by Start. It must be at least as long as products, because Update
	/// walks its whole length and indexes products with the same cnt.
	/// </summary>
	public Transform[] transportarray;

	/// <summary>
	/// Model being centred: while nothing is touched, every model moves so that this one's local z
	/// heads toward zero.
	/// </summary>
	public Transform trackTransform;

	/// <summary>
	/// Gap along local z between neighbouring models.
	/// </summary>
	public float itemSpacing;

	public Transform itemsCabinet;

	public Transform confirmBuySell;

	public Transform slider;

	public bool browsingproducts;

	public Boo.Lang.ICallable dialogDone;

	public Transform dialogWindow;

	public Transform showInventory;

	/// <summary>
	/// Quantity to buy or sell, taken from the slider; ResetShop sets it back to 1.
	/// </summary>
	public int amount;

	/// <summary>
	/// Four labels, in order: title, description, prices with owned count, and the player's gold.
	/// </summary>
	public TextMesh[] infoText;

	/// <summary>
	/// English fallback texts; StartShop replaces each of them with a gameMain.ReadLine lookup by
	/// key.
	/// </summary>
	public string shopgold;

	public string shopbuy;

	public string shopsell;

	public string shopinventory;

	public string shopnsell;

	public string shopnbuy;

	public string shopsold;

	public string shopbought;

	public string shopfor;

	/// <summary>
	/// Starts in buy and browsing mode with one unit selected.
	/// </summary>
	public MineShop2()
	{
		buy = true;
		menuReady = true;
		browsingproducts = true;
		amount = 1;
		shopgold = "Gold";
		shopbuy = "Buy";
		shopsell = "Sell";
		shopinventory = "You have";
		shopnsell = "You don't have\nthat amount";
		shopnbuy = "Sorry!\nYou need more gold!";
		shopsold = "You just sold";
		shopbought = "You just bought";
		shopfor = "for";
	}

	public virtual void Start()
	{
		// Both references come from the object named SYSTEM, so that object must exist and carry
		// both components.
		playerMain = (PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain));
		gameMain = (GameMain)GameObject.Find("SYSTEM").GetComponent(typeof(GameMain));
		float offsetZ = default(float);
		Transform spawned = null;
		int i = 0;
		while (i < products.Length)
		{
			// Each model is cloned at the cabinet's position shifted by offsetZ. It is then
			// parented to the cabinet so that Update can move it in local space.
			spawned = (Transform)UnityEngine.Object.Instantiate(products[i].productItem, itemsCabinet.transform.position + new Vector3(0f, 0f, offsetZ), transform.rotation);
			spawned.parent = itemsCabinet.transform;
			transportarray[i] = spawned.transform;
			// With itemSpacing 0.3, the models land at z 0, -0.3, -0.6 and so on.
			offsetZ -= itemSpacing;
			i++;
		}
		spawned = null;
		// The component stays disabled until StartShop enables it, so Update does nothing while
		// the shop is closed.
		enabled = false;
	}

	public virtual void Update()
	{
		// Object under the current touch or click, or null; its name decides which control was
		// pressed.
		GameObject hitObject = Interface.ObjectFromHit();
		if (browsingproducts)
		{
			cnt = 0;
			while (cnt < transportarray.Length)
			{
				float scale = default(float);
				// The vertical joystick axis scrolls every model by the same amount, which keeps
				// their spacing.
				transportarray[cnt].localPosition += new Vector3(0f, 0f, -Input.GetAxis("Joystick1_Ver") * Time.deltaTime);
				if (hitObject)
				{
					if (hitObject.name == "Desk")
					{
						// Dragging on the desk scrolls by the swipe's x, divided by 8.
						transportarray[cnt].localPosition += new Vector3(0f, 0f, -Interface.CheckForSwipe().x * Time.deltaTime / 8f);
					}
				}
				else
				{
					// With nothing touched, the models spin about y at 20 degrees per second and
					// the row eases toward centring trackTransform.
					Vector3 eulerAngles = transportarray[cnt].localRotation.eulerAngles + new Vector3(0f, 20f * Time.deltaTime, 0f);
					Quaternion localRotation = transportarray[cnt].localRotation;
					localRotation.eulerAngles = eulerAngles;
					transportarray[cnt].localRotation = localRotation;
					if (trackTransform)
					{
						// Both branches add -z times deltaTime to each model, so trackTransform's
						// offset shrinks each frame. Within ±0.005 no correction is made, leaving
						// a small dead zone.
						if (!(trackTransform.localPosition.z <= 0.005f))
						{
							transportarray[cnt].localPosition += new Vector3(0f, 0f, -trackTransform.localPosition.z * Time.deltaTime);
						}
						else if (!(trackTransform.localPosition.z >= -0.005f))
						{
							transportarray[cnt].localPosition -= new Vector3(0f, 0f, trackTransform.localPosition.z * Time.deltaTime);
						}
					}
				}
				// Scale falls with distance from z 0 as 1 - |z| * 1.8, so z 0.1 gives 0.82 and z
				// -0.2 gives 0.64.
				if (!(transportarray[cnt].transform.localPosition.z < 0f))
				{
					scale = 1f - transportarray[cnt].transform.localPosition.z * 1.8f;
				}
				else if (!(transportarray[cnt].transform.localPosition.z >= 0f))
				{
					scale = 1f + transportarray[cnt].transform.localPosition.z * 1.8f;
				}
				// Beyond ±0.553 the formula is already near zero (1 - 0.553 * 1.8 is about 0.005),
				// and here it is set to exactly zero.
				if (transportarray[cnt].transform.localPosition.z > 0.553f || !(transportarray[cnt].transform.localPosition.z >= -0.553f))
				{
					scale = 0f;
				}
				transportarray[cnt].transform.localScale = new Vector3(scale, scale, scale);
				// A scale above 0.75 means |z| is below about 0.139. That model becomes the
				// selection and the tracking target, and its details fill the labels.
				if (!(transportarray[cnt].transform.localScale.z <= 0.75f))
				{
					selectedItem = transportarray[cnt].transform.name;
					trackTransform = transportarray[cnt].transform;
					// The title key is the lower-cased productTitle and is shown upper-cased. The
					// description key is "shop" plus the index, e.g. shop2 for the third product.
					infoText[0].text = gameMain.ReadLine(RuntimeServices.op_Addition(string.Empty, products[cnt].productTitle.ToLower())).ToUpper();
					infoText[1].text = gameMain.ReadLine(RuntimeServices.op_Addition("shop", cnt));
					// Sell price is half the buy price by integer division, so a price of 25 shows
					// Buy: 25 - Sell: 12. GetInvItemCount reads products[cnt], which is this same
					// index.
					infoText[2].text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(shopbuy, ": "), products[cnt].productPrice), " - "), shopsell), ": "), products[cnt].productPrice / 2), "\n"), shopinventory), ": "), GetInvItemCount());
					infoText[3].text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(shopgold, ": "), playerMain.currentPlayer.gold);
					if (hitObject && menuReady)
					{
						// Cleared before the names are checked, so a held touch cannot fire the
						// same button again next frame.
						menuReady = false;
						if (hitObject.name == "Button_buyItem")
						{
							// Returning here keeps cnt on the selected index for the coroutine and
							// later frames; continuing the loop would move cnt past it.
							browsingproducts = false;
							StartCoroutine_Auto(BuyItem(selectedItem, products[cnt].productPrice));
							ButtonTouchAnimation buttonTouchAnimation = (ButtonTouchAnimation)hitObject.GetComponent(typeof(ButtonTouchAnimation));
							buttonTouchAnimation.Wobble();
							gameMain.GuiPosition("BuySellConfirm", false);
							return;
						}
						else if (hitObject.name == "Button_sellItem")
						{
							browsingproducts = false;
							StartCoroutine_Auto(SellItem(selectedItem, products[cnt].productPrice));
							ButtonTouchAnimation buttonTouchAnimation2 = (ButtonTouchAnimation)hitObject.GetComponent(typeof(ButtonTouchAnimation));
							buttonTouchAnimation2.Wobble();
							gameMain.GuiPosition("BuySellConfirm", false);
							return;
						}
						else if (hitObject.name == "ShowInventory")
						{
							// The clone's name serves as a guard, so that only one inventory
							// window is created.
							if (!GameObject.Find("ShowInventory(Clone)"))
							{
								UnityEngine.Object.Instantiate(showInventory, transform.position + new Vector3(0f, -0.7f, 0f), transform.rotation);
								gameMain.GuiPosition("Inventory", false);
							}
						}
						else if (hitObject.name == "CallInventory")
						{
							// Precondition: a ShowInventory clone must already exist, as created
							// by the branch above.
							ShowInventory inventoryWindow = (ShowInventory)GameObject.Find("ShowInventory(Clone)").GetComponent(typeof(ShowInventory));
							SoundFX.io(SoundFXlist.unInventory, 1f);
							inventoryWindow.state = "PoppingDown";
							inventoryWindow.moveSpeed = new Vector3(0f, 1.5f, 0f);
							gameMain.GuiPosition("back", true);
						}
					}
				}
				cnt++;
			}
		}
		else if (hitObject && menuReady)
		{
			if (hitObject.name == "Gui_sliderTouchArea")
			{
				// The slider's exportValue is truncated to an int and the prompt is rebuilt for
				// the new amount. Selling quotes price * amount / 2, so a price of 25 with amount
				// 3 gives 37.
				amount = (int)((Gui_interface_slider)hitObject.transform.parent.GetComponent(typeof(Gui_interface_slider))).exportValue;
				string text = gameMain.ReadLine(RuntimeServices.op_Addition(string.Empty, products[cnt].productTitle.ToLower()));
				text = text.Replace("_", " ");
				if (buy)
				{
					((TextMesh)instance.transform.GetComponentInChildren(typeof(TextMesh))).text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(shopbuy, " "), amount), " "), text), "\n"), shopfor), " "), products[cnt].productPrice * amount), " "), shopgold), "?");
				}
				else
				{
					((TextMesh)instance.transform.GetComponentInChildren(typeof(TextMesh))).text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(shopsell, " "), amount), " "), text), "\n"), shopfor), " "), products[cnt].productPrice * amount / 2), " "), shopgold), "?");
				}
			}
			if (hitObject.name == "ConfirmBuy")
			{
				// buy decides which confirmation coroutine runs; menuReady is cleared here and
				// again inside them.
				menuReady = false;
				ButtonTouchAnimation buttonTouchAnimation3 = (ButtonTouchAnimation)hitObject.GetComponent(typeof(ButtonTouchAnimation));
				buttonTouchAnimation3.Wobble();
				if (buy)
				{
					StartCoroutine_Auto(ConfirmBuy());
				}
				else
				{
					StartCoroutine_Auto(ConfirmSell());
				}
			}
			else if (hitObject.name == "CancelBuy")
			{
				menuReady = false;
				// Parks the panel at y 2 before ResetShop clears instance, then browsing resumes.
				instance.position = new Vector3(-0.054f, 2f, -6f);
				gameMain.GuiPosition("back", false);
				ResetShop();
			}
			else if (hitObject.name == "OKButton")
			{
				// Restarts the shop, which reloads the texts and resets state after the result
				// dialog.
				StartCoroutine_Auto(RebootShop());
				gameMain.GuiPosition("back", true);
			}
		}
		hitObject = null;
		// Only when all input is released does the next press count.
		if (!Input.anyKey && Input.touchCount == 0)
		{
			menuReady = true;
		}
	}

	/// <summary>
	/// Prepares the buy prompt. It resets the slider, waits 0.1 s, moves the confirmation panel to
	/// y 0, writes the total for the current amount, and sets Background2's alpha to 0.6. price
	/// only feeds the prompt; ConfirmBuy reads products[cnt] again.
	/// </summary>
	public virtual IEnumerator BuyItem(string item, int price)
	{
		buy = true;
		((Gui_interface_slider)slider.GetComponent(typeof(Gui_interface_slider))).inputValue = 0;
		yield return new WaitForSeconds(0.1f);
		instance = confirmBuySell;
		instance.position = new Vector3(-0.054f, 0f, -6f);
		string text = gameMain.ReadLine(RuntimeServices.op_Addition(string.Empty, products[cnt].productTitle.ToLower()));
		text = text.Replace("_", " ");
		((TextMesh)instance.transform.GetComponentInChildren(typeof(TextMesh))).text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, shopbuy), " "), amount), " "), text), "\n"), shopfor), " "), price * amount), " "), shopgold), "?");
		Color color = instance.FindChild("Background2").renderer.material.color;
		color.a = 0.6f;
		instance.FindChild("Background2").renderer.material.color = color;
	}

	/// <summary>
	/// Mirrors BuyItem for selling, with buy false and a quoted total of price * amount / 2.
	/// </summary>
	public virtual IEnumerator SellItem(string item, int price)
	{
		buy = false;
		((Gui_interface_slider)slider.GetComponent(typeof(Gui_interface_slider))).inputValue = 0;
		yield return new WaitForSeconds(0.1f);
		instance = confirmBuySell;
		instance.position = new Vector3(-0.054f, 0f, -6f);
		string text = gameMain.ReadLine(RuntimeServices.op_Addition(string.Empty, products[cnt].productTitle.ToLower()));
		text = text.Replace("_", " ");
		((TextMesh)instance.transform.GetComponentInChildren(typeof(TextMesh))).text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(shopsell, " "), amount), " "), text), "\n"), shopfor), " "), price * amount / 2), " "), shopgold), "?");
		Color color = instance.FindChild("Background2").renderer.material.color;
		color.a = 0.6f;
		instance.FindChild("Background2").renderer.material.color = color;
	}

	/// <summary>
	/// If the player holds at least amount of the item, it removes them, credits half the total,
	/// and swaps the panel for the sold dialog. Otherwise it shows the not-enough text for one
	/// second and then restores the prompt.
	/// </summary>
	public virtual IEnumerator ConfirmSell()
	{
		menuReady = false;
		string text = gameMain.ReadLine(RuntimeServices.op_Addition(string.Empty, products[cnt].productTitle.ToLower()));
		text = text.Replace("_", " ");
		bool flag = true;
		// SAFETYHAT sells from lifes rather than inventory. A title matching none of the names
		// falls through to the not-enough case.
		if (products[cnt].productTitle == "PICKAXE" && playerMain.currentPlayer.inventory.pickaxe >= amount)
		{
			playerMain.currentPlayer.inventory.pickaxe -= amount;
		}
		else if (products[cnt].productTitle == "DYNAMITE" && playerMain.currentPlayer.inventory.dynamite >= amount)
		{
			playerMain.currentPlayer.inventory.dynamite -= amount;
		}
		else if (products[cnt].productTitle == "GOLDMAGNET" && playerMain.currentPlayer.inventory.goldmagnet >= amount)
		{
			playerMain.currentPlayer.inventory.goldmagnet -= amount;
		}
		else if (products[cnt].productTitle == "BOOSTER" && playerMain.currentPlayer.inventory.booster >= amount)
		{
			playerMain.currentPlayer.inventory.booster -= amount;
		}
		else if (products[cnt].productTitle == "SAFETYHAT" && playerMain.currentPlayer.lifes >= amount)
		{
			playerMain.currentPlayer.lifes -= amount;
		}
		else if (products[cnt].productTitle == "RADIO" && playerMain.currentPlayer.inventory.radio >= amount)
		{
			playerMain.currentPlayer.inventory.radio -= amount;
		}
		else if (products[cnt].productTitle == "TIMESTRETCHER" && playerMain.currentPlayer.inventory.timeStretch >= amount)
		{
			playerMain.currentPlayer.inventory.timeStretch -= amount;
		}
		else if (products[cnt].productTitle == "LEVELHINT" && playerMain.currentPlayer.inventory.levelhint >= amount)
		{
			playerMain.currentPlayer.inventory.levelhint -= amount;
		}
		else
		{
			flag = false;
		}
		if (flag)
		{
			// Gold credited is price * amount / 2 rounded down, e.g. 25 * 3 / 2 = 37.
			playerMain.currentPlayer.gold += products[cnt].productPrice * amount / 2;
			SoundFX.io(11, 1f);
			gameMain.GuiPosition("back", false);
			instance.position = new Vector3(-0.054f, 2f, -6f);
			infoText[3].text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(shopgold, ": "), playerMain.currentPlayer.gold);
			// From here instance points at the dialog, so a later ResetShop parks the dialog
			// rather than the panel.
			instance = dialogWindow;
			instance.position = new Vector3(-0.054f, 0f, -6f);
			gameMain.GuiPosition("ShopSellDialog", false);
			string dialogText = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(shopsold, "\n"), amount), " "), text), "\n"), shopfor), ": "), products[cnt].productPrice * amount / 2), " "), shopgold);
			((DialogWindow)instance.GetComponent(typeof(DialogWindow))).SetDialog(dialogText, true, false);
		}
		else
		{
			((TextMesh)instance.transform.GetComponentInChildren(typeof(TextMesh))).text = shopnsell;
			SoundFX.io(21, 1f);
			yield return new WaitForSeconds(1f);
			// instance is null if ResetShop ran during the wait, and then the prompt is not
			// rewritten.
			if (instance)
			{
				((TextMesh)instance.transform.GetComponentInChildren(typeof(TextMesh))).text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(shopsell, " "), amount), " "), text), "\n"), shopfor), " "), products[cnt].productPrice * amount / 2), " "), shopgold), "?");
			}
		}
	}

	/// <summary>
	/// Checks the total cost against gold, adds amount to the field named by the title, subtracts
	/// the cost, and shows the bought dialog. If gold is short, it shows the need-more-gold text
	/// for one second and then the prompt again.
	/// </summary>
	public virtual IEnumerator ConfirmBuy()
	{
		menuReady = false;
		string text = gameMain.ReadLine(RuntimeServices.op_Addition(string.Empty, products[cnt].productTitle.ToLower()));
		text = text.Replace("_", " ");
		// Total cost must not exceed gold: a price of 40 with amount 3 needs at least 120 gold.
		if (products[cnt].productPrice * amount <= playerMain.currentPlayer.gold)
		{
			if (products[cnt].productTitle == "PICKAXE")
			{
				playerMain.currentPlayer.inventory.pickaxe += amount;
			}
			else if (products[cnt].productTitle == "DYNAMITE")
			{
				playerMain.currentPlayer.inventory.dynamite += amount;
			}
			else if (products[cnt].productTitle == "GOLDMAGNET")
			{
				playerMain.currentPlayer.inventory.goldmagnet += amount;
			}
			else if (products[cnt].productTitle == "BOOSTER")
			{
				playerMain.currentPlayer.inventory.booster += amount;
			}
			else if (products[cnt].productTitle == "SAFETYHAT")
			{
				playerMain.currentPlayer.lifes += amount;
			}
			else if (products[cnt].productTitle == "RADIO")
			{
				playerMain.currentPlayer.inventory.radio += amount;
			}
			else if (products[cnt].productTitle == "TIMESTRETCHER")
			{
				playerMain.currentPlayer.inventory.timeStretch += amount;
			}
			else if (products[cnt].productTitle == "LEVELHINT")
			{
				playerMain.currentPlayer.inventory.levelhint += amount;
			}
			playerMain.currentPlayer.gold -= products[cnt].productPrice * amount;
			SoundFX.io(9, 1f);
			gameMain.GuiPosition("back", false);
			instance.position = new Vector3(-0.054f, 2f, -6f);
			infoText[3].text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(shopgold, ": "), playerMain.currentPlayer.gold);
			instance = dialogWindow;
			instance.position = new Vector3(-0.054f, 0f, -6f);
			gameMain.GuiPosition("ShopSellDialog", false);
			string dialogText = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(shopbought, "\n"), amount), " "), text), "\n"), shopfor), ": "), products[cnt].productPrice * amount), " "), shopgold);
			((DialogWindow)instance.GetComponent(typeof(DialogWindow))).SetDialog(dialogText, true, false);
		}
		else
		{
			((TextMesh)instance.transform.GetComponentInChildren(typeof(TextMesh))).text = shopnbuy;
			SoundFX.io(21, 1f);
			yield return new WaitForSeconds(1f);
			if (instance)
			{
				((TextMesh)instance.transform.GetComponentInChildren(typeof(TextMesh))).text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(shopbuy, " "), amount), " "), text), "\n"), shopfor), " "), products[cnt].productPrice * amount), " "), shopgold), "?");
			}
		}
	}

	/// <summary>
	/// Returns the owned count for products[cnt], reading lifes for SAFETYHAT, and 0 for a title
	/// that matches none of the names.
	/// </summary>
	public virtual int GetInvItemCount()
	{
		int result = 0;
		if (products[cnt].productTitle == "PICKAXE")
		{
			result = playerMain.currentPlayer.inventory.pickaxe;
		}
		else if (products[cnt].productTitle == "DYNAMITE")
		{
			result = playerMain.currentPlayer.inventory.dynamite;
		}
		else if (products[cnt].productTitle == "GOLDMAGNET")
		{
			result = playerMain.currentPlayer.inventory.goldmagnet;
		}
		else if (products[cnt].productTitle == "BOOSTER")
		{
			result = playerMain.currentPlayer.inventory.booster;
		}
		else if (products[cnt].productTitle == "SAFETYHAT")
		{
			result = playerMain.currentPlayer.lifes;
		}
		else if (products[cnt].productTitle == "RADIO")
		{
			result = playerMain.currentPlayer.inventory.radio;
		}
		else if (products[cnt].productTitle == "TIMESTRETCHER")
		{
			result = playerMain.currentPlayer.inventory.timeStretch;
		}
		else if (products[cnt].productTitle == "LEVELHINT")
		{
			result = playerMain.currentPlayer.inventory.levelhint;
		}
		return result;
	}

	/// <summary>
	/// Reloads each label text through gameMain.ReadLine and resets to browsing. After 0.5 s it
	/// enables Update and turns the shop spotlight on and the directional light off.
	/// </summary>
	public virtual IEnumerator StartShop()
	{
		shopgold = gameMain.ReadLine("shopgold");
		shopbuy = gameMain.ReadLine("shopbuy");
		shopsell = gameMain.ReadLine("shopsell");
		shopinventory = gameMain.ReadLine("shopinventory");
		shopnsell = gameMain.ReadLine("shopnsell");
		shopnbuy = gameMain.ReadLine("shopnbuy");
		shopsold = gameMain.ReadLine("shopsold");
		shopbought = gameMain.ReadLine("shopbought");
		shopfor = gameMain.ReadLine("shopfor");
		ResetShop();
		yield return new WaitForSeconds(0.5f);
		enabled = true;
		((Light)GameObject.Find("MineShop2/Spotlight").GetComponent(typeof(Light))).light.enabled = true;
		((Light)GameObject.Find("DirectionalLight").GetComponent(typeof(Light))).light.enabled = false;
	}

	/// <summary>
	/// Disables Update first so that no input is handled during the 0.3 s wait. The coroutine keeps
	/// running, because disabling a MonoBehaviour does not stop its coroutines.
	/// </summary>
	public virtual IEnumerator RebootShop()
	{
		enabled = false;
		yield return new WaitForSeconds(0.3f);
		StartCoroutine_Auto(StartShop());
	}

	/// <summary>
	/// Restores the browsing defaults, then parks and forgets whichever panel is shown; instance is
	/// tested because it may already be null.
	/// </summary>
	public virtual void ResetShop()
	{
		amount = 1;
		browsingproducts = true;
		buy = true;
		if (instance)
		{
			instance.position = new Vector3(-0.054f, 2f, -6f);
		}
		instance = null;
	}

	/// <summary>
	/// Stops Update and resets state; unlike StartShop it leaves the lights as they are.
	/// </summary>
	public virtual void ExitShop()
	{
		enabled = false;
		ResetShop();
	}

	public virtual void Main()
	{
	}
}
