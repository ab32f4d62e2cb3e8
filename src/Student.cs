using UnityEngine;

/// <summary>
/// 生徒データの型. The 107 assets are Resources "DATA/StudentData 0" .. "DATA/StudentData 106":
/// 0..100 students, 101..106 teachers. Slot 26 is the senpai, filled from the save.
/// </summary>
public class Student
{
	public enum StudentType {
		Normal,		// 死体を見ると逃げる
		Report,		// 死体を見ると先生に知らせる
		Council		// 生徒会: 武器を持つプレイヤーと戦う
	}

	public class StudentData : ScriptableObject
	{
		public string Name;
		public int StudentNo;		// 席・声の番号
		public int GenderNo;		// 0 女子, 1 男子, 2 先生
		public int HairNo;
		public int FaceNo;
		public int HairColor;
		public int meganeno;
		public int hatno = 8;
		public int bodyno = 21;
		public int ClubNo;			// 0..11
		public int ClubIndex;		// 部活の中の番号
		public int ClassNo;
		public int AttendNo;		// 出席番号
		public StudentType type;
	}
}
