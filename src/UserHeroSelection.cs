/*
 * Shows one vehicle at a time from the children of the object tagged UserHeroesRepo and saves the
 * choice through UIManager.CurrentSelectedHero. Enabling or disabling this menu also shows or
 * hides that shared container. Unity calls Awake, then OnEnable, then Start, so references exist
 * before OnEnable uses them. Once Start runs, the saved choice replaces index 0.
 */
using UnityEngine;

public class UserHeroSelection : MonoBehaviour
{
    [SerializeField]
    private GameObject unlockButton;

    GameObject[] userHeroes;

    private int selectedHero;

    void Awake()
    {
        InitHeroReferences();
    }

	// Use this for initialization
	void Start ()
	{
	    selectedHero = UIManager.SharedInstance.CurrentSelectedHero;
	    ShowSelectedHero();
	}

    void OnEnable()
    {
	    ShowSelectedHero();
	    if (userHeroes[0] != null)
	    {
		    userHeroes[0].transform.parent.gameObject.SetActive(true);
	    }
    }

	void OnDisable()
	{
		ShowSelectedHero();
		if (userHeroes[0] != null)
		{
			userHeroes[0].transform.parent.gameObject.SetActive(false);
		}
	}

	public void OnNextHeroClicked()
	{
		// The index wraps at both ends: with 3 vehicles, next from 2 goes to 0 and previous from 0
		// goes to 2.
		selectedHero++;
		if (selectedHero >= userHeroes.Length)
		{
			selectedHero = 0;
		}
		ShowSelectedHero();
		Debug.Log("OnNextHeroClicked: check if hero is locked/unlocked and show/hide unockButton and update selected character");
		UIManager.SharedInstance.CurrentSelectedHero = selectedHero;
	}

	public void OnPreviousHeroClicked()
	{
		selectedHero--;
		if (selectedHero < 0)
		{
			selectedHero = userHeroes.Length - 1;
		}
		ShowSelectedHero();
		Debug.Log("OnPreviousHeroClicked: check if hero is locked/unlocked and show/hide unockButton and update selected character");
		UIManager.SharedInstance.CurrentSelectedHero = selectedHero;
	}

	public void OnHeroUnlockClicked()
    {
	    Debug.Log("OnHeroUnlockClicked: check and unlock vehicle.");
    }

	void InitHeroReferences()
	{
		GameObject userHeroesRoot = GameObject.FindGameObjectWithTag("UserHeroesRepo");
		if (userHeroesRoot != null)
		{
			Transform userHeroesContainer = userHeroesRoot.transform;
			userHeroes = new GameObject[userHeroesContainer.childCount];
			for (int i = 0; i < userHeroes.Length; i++)
			{
				userHeroes[i] = userHeroesContainer.transform.GetChild(i).gameObject;
			}
		}
	}

	void ShowSelectedHero()
	{
		// Unity reports destroyed objects as null, so stale references are gathered again before
		// use.
		if (userHeroes[0] == null)
		{
			InitHeroReferences();
		}

		for (int i = 0; i < userHeroes.Length; i++)
		{
			if (selectedHero == i)
			{
				userHeroes[i].SetActive(true);
			}
			else
			{
				userHeroes[i].SetActive(false);
			}			
		}
	}
}
