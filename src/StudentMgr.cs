using Common;
using UnityEngine;

/// <summary>
/// Spawns one character per slot 0..106 from saved progress, at most one slot per frame, so the
/// roster appears over time.
/// </summary>
public class StudentMgr : MonoBehaviour
{
	public GameObject BoyPrefub;

	public GameObject GirlPrefub;

	public GameObject SenseiPrefub;

	private float framecount;

	private int index;

	private void Update()
	{
		// While police discovery is on, nothing spawns and the slot index and timer hold their
		// values.
		if (VariableMgr.policeMgr.IsDiscovery())
		{
			return;
		}
		if (index < 107)
		{
			bool flag = SaveManager.m_data.bStudentHomeFlag[index];
			// Slots not yet home come up about every 1/24 s (24 × deltaTime passes 1), and home
			// slots about once a second.
			if (!flag)
			{
				framecount += 24f * Time.deltaTime;
			}
			else
			{
				framecount += Time.deltaTime;
			}
			if (framecount > 1f)
			{
				// A slot already created is skipped but still uses up its turn.
				if (!VariableMgr.StudentCreateFlag[index])
				{
					if (!SaveManager.m_data.bKill[index])
					{
						switch (VariableMgr.StudentDataList[index].GenderNo)
						{
						case 0:
						{
							GameObject gameObject3 = Object.Instantiate(GirlPrefub);
							GirlAI component3 = gameObject3.GetComponent<GirlAI>();
							// Mode 1 restores the saved weapon, costume and position. Other modes
							// use weapon 1, the shared costume and the start position.
							if (SaveData.GameMode == 1)
							{
								component3.Create(index, SaveManager.m_data.StudentWeapon[index], SaveManager.m_data.StudentCostumeFemale[index]);
								if (!SaveManager.m_data.bStudentHomeFlag[index])
								{
									component3.WarpSavePos();
								}
								else
								{
									component3.WarpHomePos();
								}
							}
							else
							{
								component3.Create(index, 1, SaveData.StudentCostumeNo_Female);
								if (!SaveManager.m_data.bStudentHomeFlag[index])
								{
									component3.WarpStartPos();
								}
								else
								{
									component3.WarpHomePos();
								}
							}
							break;
						}
						case 1:
						{
							GameObject gameObject2 = Object.Instantiate(BoyPrefub);
							GirlAI component2 = gameObject2.GetComponent<GirlAI>();
							if (SaveData.GameMode == 1)
							{
								component2.Create(index, SaveManager.m_data.StudentWeapon[index], SaveManager.m_data.StudentCostumeMale[index]);
								if (!SaveManager.m_data.bStudentHomeFlag[index])
								{
									component2.WarpSavePos();
								}
								else
								{
									component2.WarpHomePos();
								}
							}
							else
							{
								component2.Create(index, 1, SaveData.StudentCostumeNo_Male);
								if (!SaveManager.m_data.bStudentHomeFlag[index])
								{
									component2.WarpStartPos();
								}
								else
								{
									component2.WarpHomePos();
								}
							}
							break;
						}
						case 2:
						{
							SenseiAI component6 = Object.Instantiate(SenseiPrefub).GetComponent<SenseiAI>();
							component6.Create(index);
							if (SaveData.GameMode == 1)
							{
								if (!SaveManager.m_data.bStudentHomeFlag[index])
								{
									component6.WarpSavePos();
								}
								else
								{
									component6.WarpHomePos();
								}
							}
							else if (!SaveManager.m_data.bStudentHomeFlag[index])
							{
								component6.WarpStartPos();
							}
							else
							{
								component6.WarpHomePos();
							}
							break;
						}
						}
					}
					else if (SaveData.GameMode == 1 && !SaveManager.m_data.bErasure[index])
					{
						switch (VariableMgr.StudentDataList[index].GenderNo)
						{
						case 0:
						{
							GameObject gameObject4 = Object.Instantiate(GirlPrefub);
							GirlAI component4 = gameObject4.GetComponent<GirlAI>();
							component4.Create(index, 0, SaveManager.m_data.StudentCostumeFemale[index]);
							component4.WarpSavePos();
							component4.OnDead(new Vector3(0f, 0f, 0f));
							break;
						}
						case 1:
						{
							GameObject gameObject = Object.Instantiate(BoyPrefub);
							GirlAI component = gameObject.GetComponent<GirlAI>();
							component.Create(index, 0, SaveManager.m_data.StudentCostumeMale[index]);
							component.WarpSavePos();
							component.OnDead(new Vector3(0f, 0f, 0f));
							break;
						}
						case 2:
						{
							SenseiAI component5 = Object.Instantiate(SenseiPrefub).GetComponent<SenseiAI>();
							component5.Create(index);
							component5.WarpSavePos();
							component5.OnDead(new Vector3(0f, 0f, 0f));
							break;
						}
						}
					}
				}
				// The index moves on whether or not anything spawned.
				index++;
				framecount = 0f;
			}
		}
		// This runs on every frame of hour 7, so the scan stays at slot 0 until the hour changes.
		if (VariableMgr.uniStormScript.hourCounter == 7)
		{
			framecount = 0f;
			index = 0;
		}
	}

	public void InitFlag()
	{
		framecount = 0f;
		index = 0;
	}
}
