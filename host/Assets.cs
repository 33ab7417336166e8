// The asset files the scenes point at, made as the project's assets would be: the item prefabs
// of the AllItemList (names as in CSV/itemInfo.csv) and the RecipeList.
using System.Collections.Generic;
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static class Assets
	{
		/// <summary>Item numbers: the order of the item list and of the rows of itemInfo.csv.</summary>
		public const int Log = 0, Stone = 1, Vine = 2, Branch = 3, Gunpowder = 4, Berry = 5, Coconut = 6,
			EmptyBottle = 7, Water = 8, WoodRod = 9, BambooRod = 10, LegendRod = 11, Worm = 12,
			SmallFish = 13, BigFish = 14, Screw = 15, SmallTrap = 16, BigTrap = 17, Rabbit = 18, Bird = 19,
			GrilledFish = 20, StoneAxe = 21, LightDisk = 22, RuinDisk = 23, OldDisk = 24, Engine = 25,
			OilFlower = 26, Juice = 27, Rope = 28;

		/// <summary>kind HEAL with its heal value, durability max and min, the item left after use, important.</summary>
		struct Def { public float heal; public int maxDurable, minDurable; public int change; public bool important; }

		/// <summary>
		/// The defaults mean "none": heal 0 adds no HealItemInfo, max 0 adds no DurableItemInfo,
		/// and change -1 adds no ChangeItemInfo.
		/// </summary>
		static Def D(float heal = 0, int max = 0, int min = 0, int change = -1, bool important = false)
		{
			return new Def { heal = heal, maxDurable = max, minDurable = min, change = change, important = important };
		}

		/// <summary>
		/// Keyed by item number. An item not listed here is skipped by the second pass in Ensure,
		/// so its prefab keeps only the name, description, image and map radius.
		/// </summary>
		static readonly Dictionary<int, Def> Defs = new Dictionary<int, Def>
		{
			{ Berry, D(heal: 10) }, { Coconut, D(heal: 20) }, { EmptyBottle, D(important: true) },
			{ Water, D(heal: 15, change: EmptyBottle) }, { WoodRod, D(max: 5, min: 3) }, { BambooRod, D(max: 8, min: 5) },
			{ LegendRod, D(max: 99, min: 0, important: true) }, { SmallFish, D(heal: 10) }, { BigFish, D(heal: 25) },
			{ Screw, D(important: true) }, { Rabbit, D(heal: 20) }, { Bird, D(heal: 30) }, { GrilledFish, D(heal: 40) },
			{ StoneAxe, D(max: 10, min: 6) }, { LightDisk, D(important: true) }, { RuinDisk, D(important: true) },
			{ OldDisk, D(important: true) }, { Engine, D(important: true) }, { Juice, D(heal: 30, change: EmptyBottle) },
		};

		/// <summary>Gallery images by scene group, numbered from 1 as the rows of galleryInfo.csv.</summary>
		static readonly (string scene, int[] indexes)[] GalleryGroups =
		{
			("BaseCampScene", new[] { 1, 2 }), ("GrasslandScene", new[] { 3, 4 }), ("GroveScene", new[] { 5 }),
			("JungleScene", new[] { 6 }), ("ForestScene", new[] { 7 }), ("SeaScene", new[] { 8 }),
			("HillScene", new[] { 9 }), ("WaterfallScene", new[] { 10 }), ("Clear", new[] { 11, 12 }),
		};

		public static AllItemList Items { get; private set; }
		public static GalleryImageList Gallery { get; private set; }
		public static RecipeList Recipes { get; private set; }
		static List<GameObject> _prefabs;

		public static void Reset() { Items = null; Recipes = null; Gallery = null; _prefabs = null; }

		/// <summary>The item prefab's MaterialItemInfo.</summary>
		public static MaterialItemInfo Item(int index) { Ensure(); return _prefabs[index].GetComponent<MaterialItemInfo>(); }

		public static void Ensure()
		{
			// Items is the built flag. Reset() clears it so the next call rebuilds everything.
			if (Items != null) { return; }
			var rows = TextFileUtility.readCSVFile("CSV/itemInfo");
			_prefabs = new List<GameObject>();
			// Row 0 of the CSV is the header, so row i becomes item i - 1. Row 1 makes "Item0"
			// with sprite "item0", which is Log.
			for (int i = 1; i < rows.Count; i++)
			{
				var row = rows[i];
				_prefabs.Add(Prefab("Item" + (i - 1), go =>
				{
					var info = go.AddComponent<MaterialItemInfo>();
					// A "&" in the CSV description becomes a line break.
					Set(info, "_name", row[0], "_description", row[1].Replace("&", "\n"), "_image", Sprite("item" + (i - 1)));
					Add<OnMapItemInfo>(go, "_radius", 0.5f);
				}));
			}
			// This is a second pass because a ChangeItemInfo points at another item's prefab.
			// Every prefab must exist first, and each change number must be below the row count.
			for (int i = 0; i < _prefabs.Count; i++)
			{
				Def d;
				if (!Defs.TryGetValue(i, out d)) { continue; }
				var go = _prefabs[i];
				var info = go.GetComponent<MaterialItemInfo>();
				Set(info, "_important", d.important);
				// A heal value also sets the kind to HEAL.
				if (d.heal > 0) { Set(info, "_kind", ConstData.ITEM_KIND.HEAL); Add<HealItemInfo>(go, "_healValue", d.heal); }
				// The min is set only with a positive max. LegendRod therefore gets 99 and 0,
				// while Rope gets no durability at all.
				if (d.maxDurable > 0) { Add<DurableItemInfo>(go, "_maxDurable", d.maxDurable, "_minDurable", d.minDurable); }
				if (d.change >= 0) { Add<ChangeItemInfo>(go, "_changeItem", _prefabs[d.change].GetComponent<MaterialItemInfo>()); }
			}
			// Items must be set before the recipes are built. Recipe calls Item(), which calls
			// Ensure(), and Ensure returns early only once Items is non-null.
			Items = ScriptableObject.CreateInstance<AllItemList>();
			Set(Items, "_itemPrefabList", _prefabs);

			Recipes = ScriptableObject.CreateInstance<RecipeList>();
			Set(Recipes, "_recipeList", List(
				Recipe(StoneAxe, false, false, Stone, 1, Branch, 1),
				Recipe(Juice, false, false, Berry, 2, Water, 1),
				Recipe(WoodRod, false, false, Branch, 2, Vine, 1),
				Recipe(SmallTrap, true, false, Vine, 2, Branch, 2),
				Recipe(GrilledFish, true, true, SmallFish, 1, Branch, 1),
				Recipe(Rope, false, false, Vine, 2),
				Recipe(BigTrap, true, false, Rope, 1, Log, 2)));

			Gallery = ScriptableObject.CreateInstance<GalleryImageList>();
			var groups = new List<GalleryImageList.StructGalleryList>();
			foreach (var g in GalleryGroups)
			{
				var images = new List<GalleryImageList.StructGalleryImageInfo>();
				foreach (var i in g.indexes)
				{
					// The image number i names both the prefab "GalleryData" + i and the sprite
					// "gallery" + i.
					var info = Prefab("GalleryData" + i, go => go.AddComponent<GalleryDataInfo>()).GetComponent<GalleryDataInfo>();
					images.Add(Struct<GalleryImageList.StructGalleryImageInfo>("_image", Sprite("gallery" + i), "_index", i, "_dataInfo", info));
				}
				groups.Add(Struct<GalleryImageList.StructGalleryList>("_sceneName", g.scene, "_imageList", images));
			}
			Set(Gallery, "_galleryInfoList", groups);
		}

		/// <summary>A recipe: product, bonfire needed, cooking, then material and count pairs.</summary>
		static RecipeList.StructRecipe Recipe(int product, bool bonfire, bool cooking, params int[] materials)
		{
			var list = new List<RecipeList.StructRecipeMaterial>();
			// Materials are read as pairs (item, count). Berry, 2, Water, 1 makes two entries, and
			// an odd last number is ignored.
			for (int i = 0; i + 1 < materials.Length; i += 2)
			{
				list.Add(Struct<RecipeList.StructRecipeMaterial>("_material", Item(materials[i]), "_num", materials[i + 1]));
			}
			return Struct<RecipeList.StructRecipe>("_complete", Item(product), "_bonfire", bonfire, "_isCooking", cooking, "_materials", list);
		}
	}
}
