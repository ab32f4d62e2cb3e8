/*
 * Each accessor only indexes its inspector-filled array, so the order of entries in the scene is
 * what callers rely on, and a number past an array's end throws IndexOutOfRangeException. Nothing
 * is looked up, cached or checked here. Only MorningPosObj computes its index; every other
 * accessor uses the caller's number directly.
 */
using UnityEngine;

/// <summary>
/// Marker objects placed in the scene. Lists keyed by a student are indexed by StudentNo
/// (teachers too), AppearList by the roster index, club lists by ClubIndex.
/// </summary>
public class PositionMgr : MonoBehaviour
{
	// MorningList holds 6 a class: index ClassNo*6 + AttendNo (only AttendNo 0..5 go there).
	const int MorningNum = 6;

	public GameObject[] WarpList;
	public GameObject[] SeatList;		// each carries a StudentChair
	public GameObject[] AppearList;
	public GameObject[] EatList;
	/// <summary>
	/// Laid out in blocks of MorningNum per class, so its length has to cover the block of the
	/// highest class number used.
	/// </summary>
	public GameObject[] MorningList;

	/// <summary>
	/// Twelve club lists, one per club; the caller picks the list, and the member's ClubIndex picks
	/// the entry, so different clubs reuse the same indices.
	/// </summary>
	public GameObject[] ClubSwimList;
	public GameObject[] ClubSoccerList;
	public GameObject[] ClubVolleyList;
	public GameObject[] ClubComputerList;
	public GameObject[] ClubBasketList;
	public GameObject[] ClubTennisList;
	public GameObject[] ClubMusicList;
	public GameObject[] ClubLibraryList;
	public GameObject[] ClubSienceList;
	public GameObject[] ClubKendoList;
	public GameObject[] ClubArtList;
	public GameObject[] ClubGardenList;

	public GameObject[] SenseiStaffRoomList;
	public GameObject[] SenseiList;		// in the classroom
	public GameObject[] SenseiEatList;
	/// <summary>
	/// A single marker rather than a list; GetPoliceObj returns it as set in the inspector.
	/// </summary>
	public GameObject PoliceObj;

	public GameObject WarpObj( int no )						{ return WarpList[ no ]; }
	public GameObject GetSeatObj( int studentNo )			{ return SeatList[ studentNo ]; }
	public GameObject AppearObj( int index )				{ return AppearList[ index ]; }
	public GameObject GetEatObj( int studentNo )			{ return EatList[ studentNo ]; }

	public GameObject MorningPosObj( int classNo, int attendNo )
	{
		// Example: classNo 2, attendNo 3 gives 2*6+3 = 15. An attendNo of 6 or more does not fail
		// but lands in the next class's block, e.g. class 0, attendNo 6 reads index 6, class 1's
		// first slot.
		return MorningList[ classNo * MorningNum + attendNo ];
	}

	// clubs
	public GameObject ClubSwimObj( int clubIndex )			{ return ClubSwimList[ clubIndex ]; }
	public GameObject ClubSoccerObj( int clubIndex )		{ return ClubSoccerList[ clubIndex ]; }
	public GameObject ClubVolleyObj( int clubIndex )		{ return ClubVolleyList[ clubIndex ]; }
	public GameObject ClubComputerObj( int clubIndex )		{ return ClubComputerList[ clubIndex ]; }
	public GameObject ClubBasketObj( int clubIndex )		{ return ClubBasketList[ clubIndex ]; }
	public GameObject ClubTennisObj( int clubIndex )		{ return ClubTennisList[ clubIndex ]; }
	public GameObject ClubMusicObj( int clubIndex )			{ return ClubMusicList[ clubIndex ]; }
	public GameObject ClubLibraryObj( int clubIndex )		{ return ClubLibraryList[ clubIndex ]; }
	public GameObject ClubSienceObj( int clubIndex )		{ return ClubSienceList[ clubIndex ]; }
	public GameObject ClubKendoObj( int clubIndex )			{ return ClubKendoList[ clubIndex ]; }
	public GameObject ClubArtObj( int clubIndex )			{ return ClubArtList[ clubIndex ]; }
	public GameObject ClubGardenObj( int clubIndex )		{ return ClubGardenList[ clubIndex ]; }

	// teachers
	public GameObject GetSenseiStaffRoomObj( int studentNo )	{ return SenseiStaffRoomList[ studentNo ]; }
	/// <summary>
	/// The teacher lists take StudentNo like the student lists, so each array has to be long enough
	/// to reach the teachers' numbers.
	/// </summary>
	public GameObject GetSenseiObj( int studentNo )				{ return SenseiList[ studentNo ]; }
	public GameObject GetSenseiEatObj( int studentNo )			{ return SenseiEatList[ studentNo ]; }

	public GameObject GetPoliceObj()
	{
		return PoliceObj;
	}
}
