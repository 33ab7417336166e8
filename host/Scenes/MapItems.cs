// The items lying in the places: each place's OnMapItemCreator with its items, drop rates
// and markers, the map item prefab and the empty bottle prefab.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
	public static class MapItems
	{
		[ScenePart("GrasslandScene", -40)]
		static void Grassland()
		{
			Make((Assets.Branch, 100, 3, -2), (Assets.Stone, 100, -4, -3), (Assets.Berry, 60, 5, 3),
				(Assets.Vine, 50, -6, 2), (Assets.Coconut, 30, 8, -5), (Assets.EmptyBottle, 100, -2, 4));
		}

		[ScenePart("GroveScene", -40)]
		static void Grove()
		{
			Make((Assets.Log, 80, 4, 2), (Assets.Branch, 100, -3, -4), (Assets.Berry, 50, 6, -3), (Assets.EmptyBottle, 100, -6, 3),
				(Assets.Gunpowder, 50, 8, 5), (Assets.BambooRod, 30, -8, 0));
		}

		[ScenePart("ForestScene", -40)]
		static void Forest()
		{
			Make((Assets.Log, 100, -5, 1), (Assets.Worm, 70, 4, -4), (Assets.Berry, 40, 7, 3), (Assets.EmptyBottle, 100, 2, 5),
				(Assets.Gunpowder, 100, -7, -3));
		}

		[ScenePart("SeaScene", -40)]
		static void Sea()
		{
			Make((Assets.Coconut, 80, -4, 3), (Assets.Stone, 100, 5, -3), (Assets.Worm, 40, -7, -4), (Assets.EmptyBottle, 100, 6, 4),
				(Assets.LightDisk, 50, 10, -4));
		}

		/// <summary>The hill's oil flowers, which the robot's tank takes.</summary>
		[ScenePart("HillScene", -40)]
		static void Hill()
		{
			Make((Assets.OilFlower, 100, -2, -4), (Assets.OilFlower, 80, 2, -6), (Assets.OilFlower, 60, 10, -2), (Assets.Berry, 50, -9, -3));
		}

		/// <summary>The place's creator: item number, drop percent and marker position (x, y).</summary>
		static void Make(params (int item, float percent, float x, float y)[] items)
		{
			var creator = Obj("OnMapItemCreator");
			var type = typeof(OnMapItemCreator).GetNestedType("StructOnMapItemData", System.Reflection.BindingFlags.NonPublic);
			var data = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
			for (int i = 0; i < items.Length; i++)
			{
				object entry = Activator.CreateInstance(type);
				Set(entry, "_info", Assets.Item(items[i].item).GetComponent<OnMapItemInfo>(), "_dropPercent", items[i].percent,
					"_debugPos", Obj("ItemPoint" + i, null, items[i].x, items[i].y));
				data.Add(entry);
			}
			Add<OnMapItemCreator>(creator, "_prefab", ItemPrefab<OnMapItemObject>("OnMapItem"),
				"_emptyBottlePrefab", ItemPrefab<OnMapEmptyBottleObject>("OnMapEmptyBottle"), "_itemList", data);
			Named["OnMapItemCreator"] = creator.GetComponent<OnMapItemCreator>();
		}

		/// <summary>A map item: a trigger circle, its sprite and its name, which shows when picked up.</summary>
		public static GameObject ItemPrefab<T>(string name) where T : BaseOnMapItemObject
		{
			return Prefab(name, go =>
			{
				var circle = Add<CircleCollider2D>(go, "isTrigger", true, "radius", 0.5f);
				var image = Obj("MapItemImage", go.transform).AddComponent<SpriteRenderer>();
				// The name's world-space canvas: 100 canvas units a world unit.
				var nameCanvas = Obj("NameCanvas", go.transform, 0, 0.5f);
				nameCanvas.transform.localScale = new Vector3(0.01f, 0.01f, 1);
				var text = Text("ItemNameText", nameCanvas.transform, 0, 0, "", 200, 40);
				text.gameObject.SetActive(false);
				Add<T>(go, "_circle", circle, "_itemNameText", text, "_itemImage", image);
			});
		}
	}
}
