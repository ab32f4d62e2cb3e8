// Placeholder art shared by the scenes: blank meshes, materials and textures in the counts the code indexes, and the
// character models (costumes, hair and accessory parts) that PlayerModel, PlayerPartsScript and PlayerBoneHead put together.
using System;
using StandIn;
using UnityEngine;

public static partial class Scenes
{
	public const int FemaleCostumes = 19, MaleCostumes = 9, FemaleHairs = 38, MaleHairs = 8, HairColors = 15, Faces = 14, Parts = 28;

	/// <summary>A blank prefab with a mesh renderer and one material, as a piece of art.</summary>
	public static GameObject Blank(string name)
	{
		GameObject go = Runtime.Prefab(name);
		go.AddComponent<MeshRenderer>().materials = new[] { new Material(null) };
		return go;
	}

	public static GameObject[] Blanks(string name, int count)
	{
		var list = new GameObject[count];
		for (int i = 0; i < count; i++) list[i] = Blank(name + " " + i);
		return list;
	}

	public static T[] Assets<T>(string name, int count, Func<T> make) where T : UnityEngine.Object
	{
		var list = new T[count];
		for (int i = 0; i < count; i++) { list[i] = make(); list[i].name = name + " " + i; }
		return list;
	}

	/// <summary>The parts script PlayerPartsScript and NpcPartsScript spawn: hair, hair colours and accessories of a gender.</summary>
	public static GameObject BoneHead(int gender)
	{
		GameObject go = Runtime.Prefab(gender == 0 ? "FemaleParts" : "MaleParts");
		int hairs = gender == 0 ? FemaleHairs : MaleHairs;
		Add<PlayerBoneHead>(go, b =>
		{
			b.GenderNo = gender;
			b.HairList = Blanks("Hair", hairs);
			b.NoBoneHairList = Blanks("NoBoneHair", hairs);
			b.HairColor = Assets("HairColor", HairColors, () => new Material(null));
			for (int i = 0; i < HairColors; i++) b.HairColor[i].color = new Color(i / 14f, 0.5f, 1f - i / 14f, 1f);
			b.MeganeList = Blanks("Part", Parts);
		});
		return go;
	}

	/// <summary>
	/// A costume model: an Animator on the root, the bones the code finds by name, a face mesh with FaceTextureChange and a
	/// PlayerPartsScript that dresses it from SaveData. extra adds what a scene's model carries beside.
	/// </summary>
	public static GameObject Costume(int gender, int no, GameObject boneHead, Action<GameObject> extra = null)
	{
		GameObject go = Runtime.Prefab((gender == 0 ? "FemaleModel " : "MaleModel ") + no);
		Add<Animator>(go);
		Transform hips = Obj("Hips", go.transform).transform;
		Transform body = Bone("Spine", hips, 0, 1.1f, 0), head = Bone("Head", body, 0, 0.5f, 0);
		Bone("RightHand", body, 0.3f, 0, 0.2f);
		Bone("LeftHand", body, -0.3f, 0, 0.2f);
		Bone("rightFoot_trigger", hips, 0.1f, -0.9f, 0);
		Bone("leftFoot_trigger", hips, -0.1f, -0.9f, 0);
		GameObject face = Obj("Face", go.transform);
		Skin(face);
		Add<FaceTextureChange>(face, f => { f.gender = gender; f.TexList = Assets("Face", Faces, () => new Texture2D(1, 1)); });
		Add<PlayerPartsScript>(go, p =>
		{
			p.GenderNo = gender;
			p.ScriptObj = boneHead;
			p.TransHead = head;
			p.TransBody = body;
			p.TransHip = hips;
		});
		extra?.Invoke(go);
		return go;
	}

	/// <summary>A body's mesh: the face material first, then the clothes with an outline.</summary>
	static void Skin(GameObject go)
	{
		Add<SkinnedMeshRenderer>(go, r =>
		{
			r.materials = new[] { new Material(null), new Material(null) };
			r.materials[1].SetFloat("_Outline", 0.3f);
		});
	}

	/// <summary>PlayerModel with every female and male costume.</summary>
	public static PlayerModel Model(GameObject go, Action<GameObject> extra = null)
	{
		GameObject female = BoneHead(0), male = BoneHead(1);
		return Add<PlayerModel>(go, m =>
		{
			m.FemaleModel = new GameObject[FemaleCostumes];
			for (int i = 0; i < FemaleCostumes; i++) m.FemaleModel[i] = Costume(0, i, female, extra);
			m.MaleModel = new GameObject[MaleCostumes];
			for (int i = 0; i < MaleCostumes; i++) m.MaleModel[i] = Costume(1, i, male, extra);
		});
	}
}
