/*
 * Builds and holds the DragonBones factories that animate characters. loadAngle fills two shared
 * factories from the four atlas and skeleton fields, so those fields must already be set. It uses
 * the alternate texture when the saved "AngleResourse" value is 3. getNpcFactory loads any other
 * character on demand from its RoleAnimations folder and caches the factory under its resource
 * name.
 */
using DragonBones;
using Com.Viperstudio.Utils;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using DragonBones.Factorys;
using DragonBones.Textures;
using DragonBones.Objects;

public class GlobalManager : MonoBehaviour {
	/// <summary>
	/// Parallel lists: npc_factorys[i] is the factory built for npcResourses[i], and getNpcFactory
	/// always appends to both together.
	/// </summary>
	public static List<UnityFactory> npc_factorys = new List<UnityFactory>();
	public static List<string> npcResourses = new List<string>();

	public static string[] desc = {"攻击+", "血量+", "防御+", "获得"};

	public static UnityFactory angle_factory;
	public static UnityFactory angle_skill_factory;
	public static AtlasData atlasData;
	public static SkeletonData skeletonData;
	public static AtlasData atlasData_skill;
	public static SkeletonData skeletonData_skill;

	/// <summary>
	/// Each call rebuilds both factories and replaces the earlier instances.
	/// </summary>
	public static void loadAngle(){
		loadAngleTxtureInfo ();
		loadAngleSkill ();
	}

	//读取天使图片
	public static void loadAngleTxtureInfo() {
		angle_factory = new UnityFactory();
		string textureName = "RoleAnimations/tian_shi/texture";
		if (PlayerPrefs.GetInt ("AngleResourse") == 3) {
			textureName = "RoleAnimations/tian_shi/texture_2";
		}

		var texture = Resources.Load<Texture>(textureName);
		var textureAtlas = new TextureAtlas(texture, atlasData);
		angle_factory.AddTextureAtlas(textureAtlas, null);
		// The skeleton is registered under its own Name.
		angle_factory.AddSkeletonData(skeletonData,skeletonData.Name);
	}
	//技能
	public static void loadAngleSkill() {
		angle_skill_factory = new UnityFactory();
		string textureName = "RoleAnimations/tian_shi_skill/texture";
		if (PlayerPrefs.GetInt ("AngleResourse") == 3) {
			textureName = "RoleAnimations/tian_shi_skill/texture_2";
		}

		var texture = Resources.Load<Texture>(textureName);
		var textureAtlas = new TextureAtlas(texture, atlasData_skill);
		angle_skill_factory.AddTextureAtlas(textureAtlas, null);
		angle_skill_factory.AddSkeletonData(skeletonData_skill,skeletonData_skill.Name);

	}

	public static UnityFactory getNpcFactory(string npcRes){
		// A linear search by name, so a resource that was loaded before returns its cached factory
		// and each folder is parsed only once.
		for (int i = 0; i < npcResourses.Count; i++) {
			if(npcRes.Equals(npcResourses[i])){
				return npc_factorys[i];
			}
		}

		UnityFactory factory = new UnityFactory();
		Debug.Log ("npcRes="+npcRes);
		string resPath = "RoleAnimations/"+npcRes;
		// The folder RoleAnimations/<npcRes> must hold a "skeleton" asset and a "texture" asset.
		// "texture" is loaded twice, once as the image and once as the atlas JSON, and the
		// requested type tells the two apart.
		TextAsset skeletonText = (TextAsset)Resources.Load(resPath+"/skeleton", typeof(TextAsset));
		TextReader reader = new StringReader(skeletonText.text);
		var skeletonJson = Com.Viperstudio.Utils.Json.Deserialize(reader) as Dictionary<string, object>;
		var skeleData = ObjectDataParser.ParseSkeletonData(skeletonJson);

		Texture texture = Resources.Load<Texture>(resPath+"/texture");

		TextAsset textureText = (TextAsset)Resources.Load(resPath+"/texture", typeof(TextAsset));
		reader = new StringReader(textureText.text);
		var atlasJson = Com.Viperstudio.Utils.Json.Deserialize(reader) as Dictionary<string, object>;
		var atlasData = AtlasDataParser.ParseAtlasData(atlasJson);
		var textureAtlas = new DragonBones.Textures.TextureAtlas(texture, atlasData);

		factory.AddSkeletonData(skeleData,skeleData.Name);
		factory.AddTextureAtlas(textureAtlas, null);

		npcResourses.Add (npcRes);
		npc_factorys.Add (factory);

		return factory;
	}

}
