/*
 * Spawns the 107 student slots one index at a time, spreading the instantiation over many frames.
 * Each tick adds to framecount, and when it passes 1 the current index is handled and the sweep
 * moves on. A living student is spawned by gender with its weapon, costume and start point, and a
 * killed one that is not erased in game mode 1 is spawned already dead. The sweep pauses while the
 * police have a discovery, and InitFlag or hour 7 restarts it.
 */
using Common;
using UnityEngine;

public class StudentMgr : MonoBehaviour
{
	public GameObject BoyPrefub;

	public GameObject GirlPrefub;

	public GameObject SenseiPrefub;

	private float framecount;

	private int index;

	private void Update()
	{
		if (VariableMgr.policeMgr.IsDiscovery())
		{
			return;
		}
		if (index < 107)
		{
			// A student whose home flag is clear is handled after about 1/24 s (24 × deltaTime
			// reaches 1). A student with the flag set takes about a full second.
			if (!SaveManager.m_data.bStudentHomeFlag[index])
			{
				framecount += 24f * Time.deltaTime;
			}
			else
			{
				framecount += Time.deltaTime;
			}
			if (framecount > 1f)
			{
				// Slots already marked as created are skipped, but the index still advances.
				if (!VariableMgr.StudentCreateFlag[index])
				{
					if (!SaveManager.m_data.bKill[index])
					{
						// GenderNo 0 uses the girl prefab, 1 uses the boy prefab, and 2 uses the
						// sensei prefab. The boy prefab is also driven through GirlAI.
						switch (VariableMgr.StudentDataList[index].GenderNo)
						{
						case 0:
						{
							GirlAI girlAI = Object.Instantiate(GirlPrefub).GetComponent<GirlAI>();
							// Game mode 1 restores the saved weapon, costume and position. Other
							// modes use weapon 1, the shared costume setting and the start
							// position. In both cases a student with the home flag is placed at
							// home.
							if (SaveData.GameMode == 1)
							{
								girlAI.Create(index, SaveManager.m_data.StudentWeapon[index], SaveManager.m_data.StudentCostumeFemale[index]);
								if (!SaveManager.m_data.bStudentHomeFlag[index])
								{
									girlAI.WarpSavePos();
								}
								else
								{
									girlAI.WarpHomePos();
								}
							}
							else
							{
								girlAI.Create(index, 1, SaveData.StudentCostumeNo_Female);
								if (!SaveManager.m_data.bStudentHomeFlag[index])
								{
									girlAI.WarpStartPos();
								}
								else
								{
									girlAI.WarpHomePos();
								}
							}
							break;
						}
						case 1:
						{
							GirlAI girlAI = Object.Instantiate(BoyPrefub).GetComponent<GirlAI>();
							if (SaveData.GameMode == 1)
							{
								girlAI.Create(index, SaveManager.m_data.StudentWeapon[index], SaveManager.m_data.StudentCostumeMale[index]);
								if (!SaveManager.m_data.bStudentHomeFlag[index])
								{
									girlAI.WarpSavePos();
								}
								else
								{
									girlAI.WarpHomePos();
								}
							}
							else
							{
								girlAI.Create(index, 1, SaveData.StudentCostumeNo_Male);
								if (!SaveManager.m_data.bStudentHomeFlag[index])
								{
									girlAI.WarpStartPos();
								}
								else
								{
									girlAI.WarpHomePos();
								}
							}
							break;
						}
						case 2:
						{
							SenseiAI senseiAI = Object.Instantiate(SenseiPrefub).GetComponent<SenseiAI>();
							senseiAI.Create(index);
							if (SaveData.GameMode == 1)
							{
								if (!SaveManager.m_data.bStudentHomeFlag[index])
								{
									senseiAI.WarpSavePos();
								}
								else
								{
									senseiAI.WarpHomePos();
								}
							}
							else if (!SaveManager.m_data.bStudentHomeFlag[index])
							{
								senseiAI.WarpStartPos();
							}
							else
							{
								senseiAI.WarpHomePos();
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
							GirlAI girlAI = Object.Instantiate(GirlPrefub).GetComponent<GirlAI>();
							girlAI.Create(index, 0, SaveManager.m_data.StudentCostumeFemale[index]);
							girlAI.WarpSavePos();
							girlAI.OnDead(new Vector3(0f, 0f, 0f));
							break;
						}
						case 1:
						{
							GirlAI girlAI = Object.Instantiate(BoyPrefub).GetComponent<GirlAI>();
							girlAI.Create(index, 0, SaveManager.m_data.StudentCostumeMale[index]);
							girlAI.WarpSavePos();
							girlAI.OnDead(new Vector3(0f, 0f, 0f));
							break;
						}
						case 2:
						{
							SenseiAI senseiAI = Object.Instantiate(SenseiPrefub).GetComponent<SenseiAI>();
							senseiAI.Create(index);
							senseiAI.WarpSavePos();
							senseiAI.OnDead(new Vector3(0f, 0f, 0f));
							break;
						}
						}
					}
				}
				// The index moves on once per tick whether or not anything was spawned, so every
				// slot is visited once per sweep.
				index++;
				framecount = 0f;
			}
		}
		// While the hour counter reads 7 this runs every frame and keeps the sweep held at index
		// 0. Spawning starts again from the first slot once the hour changes.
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
