/*
 * Keeps game progress in two static dictionaries, bool flags and integer item counts. They are
 * mirrored to PlayerPrefs under flag_<name> (stored as 1 or 0) and ItemBag_<id>. Initialize
 * registers every known key with defaults without writing storage. SaveDataLoad then refreshes
 * only registered keys from PlayerPrefs, so it loads nothing if Initialize has not run first.
 * SaveDataKill writes zero for every registered key and reloads, leaving memory and storage both
 * cleared.
 */
using UnityEngine;
using System.Collections.Generic;

public class Globals
{
	public static int nowRoom = 1;


	private static Dictionary<string,bool> flags = new Dictionary<string, bool>();
	private static Dictionary<int,int> itemBag = new Dictionary<int, int>();
	public static int selectedItem = 0;
	


	public static bool GetFlags(string key)
	{
		// This is a plain indexer lookup, so a key that was never set or registered throws
		// KeyNotFoundException rather than returning false.
		return flags[key];
	}
	public static void SetFlags(string key , bool value , bool save = true)
	{
		// With save false only memory changes, which lets Initialize reset defaults without
		// touching stored progress.
		if(save) PlayerPrefs.SetInt("flag_"+key , value ? 1 : 0);
		flags[key] = value;
	}
	public static void LoadFlags(string key)
	{
		// Any stored value other than 0 reads as true, and a missing key defaults to false.
		flags[key] = PlayerPrefs.GetInt("flag_"+key , 0) == 0 ? false : true;
	}



	public static int GetItemBag(int key)
	{
		return itemBag[key];
	}
	public static void SetItemBag(int key , int value , bool save = true)
	{
		if(save) PlayerPrefs.SetInt("ItemBag_"+key , value);
		itemBag[key] = value;
	}
	public static void LoadItemBag(int key)
	{
		itemBag[key] = PlayerPrefs.GetInt("ItemBag_"+key , 0);
	}
	
	
	
	public static void Initialize ()
	{
		SetItemBag(1 , 0 , false);
		SetItemBag(2 , 0 , false);
		SetItemBag(3 , 0 , false);
		SetItemBag(4 , 0 , false);
		SetItemBag(5 , 0 , false);
		SetItemBag(6 , 0 , false);

		flags["GameStarted"] = false;
		flags["R1_firstEvent"] = false;
		flags["R1_item5Get"] = false;
		flags["R1_item1Get"] = false;
		flags["R2_item6Get"] = false;
		flags["R2_item7Get"] = false;
		flags["R2_doorOpen"] = false;
		flags["R3_item3Get"] = false;
		flags["R3_item4Get"] = false;
		flags["R3_boxOpen"] = false;
		flags["R4_item2Get"] = false;
		flags["R4_LampFired"] = false;
		flags["R4_openTana"] = false;
		flags["R4_setBook"] = false;

		flags["paper1Get"] = false;
		flags["paper2Get"] = false;
		flags["paper3Get"] = false;
		flags["paper4Get"] = false;
		flags["paper5Get"] = false;

		flags["question1Clear"] = false;
		flags["question2Clear"] = false;
		flags["question3Clear"] = false;
		flags["question4Clear"] = false;
		flags["question5Clear"] = false;
		flags["question6Clear"] = false;
	}
	
	
	public static void SaveDataKill ()
	{
		foreach(KeyValuePair<string,bool> keyset in flags)
		{
			PlayerPrefs.SetInt("flag_"+keyset.Key , 0);
		}
		foreach(KeyValuePair<int,int> keyset in itemBag)
		{
			PlayerPrefs.SetInt("ItemBag_"+keyset.Key , 0);
		}
		SaveDataLoad();
	}
	
	public static void SaveDataLoad ()
	{
		Dictionary<string,bool> flagsTemp = new Dictionary<string, bool>();
		Dictionary<int,int> itemBagTemp = new Dictionary<int, int>();
		// Results go into new dictionaries because assigning into flags or itemBag while
		// enumerating them would invalidate the enumerator.
		foreach(KeyValuePair<string,bool> keyset in flags)
		{
			flagsTemp[keyset.Key] = PlayerPrefs.GetInt("flag_"+keyset.Key , 0) == 0 ? false : true;
		}
		foreach(KeyValuePair<int,int> keyset in itemBag)
		{
			itemBagTemp[keyset.Key] = PlayerPrefs.GetInt("ItemBag_"+keyset.Key , 0);
		}
		flags = flagsTemp;
		itemBag = itemBagTemp;
	}
}
