// The day clock and hunger: on the shared root the clock UI, the sunset tint, the hunger
// meter with its alert, the day end and hunger windows (each closed by a button) and the pause hook
// that saves the time; in every place the hunger label beside the event button; on the hill the sky.
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
	public static class Clock
	{
		[ScenePart("TitleScene", -90)]
		static void SharedClock()
		{
			var root = Get<Transform>("Shared");
			var ui = Get<Transform>("SharedUI");
			var dayTimer = Get<DayTimer>("DayTimer");
			var hungry = Get<HungryUpdator>("HungryUpdator");

			// Behind the rest of the shared UI; it only tints, touches pass through.
			var sunset = Image("SunsetImage", ui, 0, 0, Screen.width, Screen.height, Sprite("sunset"));
			sunset.raycastTarget = false;
			sunset.transform.SetAsFirstSibling();
			// On the always active root, so it hears every scene load for the day length.
			Add<SunsetHandler>(Obj("Sunset", root), "_sunsetImage", sunset);

			var clock = UI("Clock", ui, -780, 460, 320, 140);
			var gauge = Image("TimeGauge", clock.transform, 0, -50, 300, 20, Sprite("time_gauge"));
			gauge.raycastTarget = false;
			Add<DayTimeTextUpdator>(clock, "_dayText", Text("DayText", clock.transform, 0, 40),
				"_timeText", Text("TimeText", clock.transform, 0, 0), "_timeGauge", gauge);

			var meter = Image("HungryMeter", ui, -780, 330, 200, 60, Sprite("hungry_meter"));
			var alert = Image("HungryAlert", meter.transform, 0, 0, 200, 60, Sprite("hungry_alert"));
			alert.raycastTarget = false;
			var alertAnimator = Animator(alert.gameObject, "HungryAlertAnimation", Clip("HungryAlertAnimation", 1, null, true));
			alert.gameObject.SetActive(false);
			Add<HungryMetor>(meter.gameObject, "_hungryUpdator", hungry, "_metorImage", meter, "_defaultMetor", Sprite("hungry_meter"),
				"_dangerMetor", Sprite("hungry_meter_danger"), "_hungryAlert", alertAnimator);

			var dayEnd = Window("DayEndWindow", ui);
			var dayEndText = Text("DayEndText", dayEnd.transform, 0, 100, "", 1000, 200);
			Add<StaticText>(dayEndText.gameObject, "_key", StaticTextKey.TEXTKEY.DAY_END, "_text", dayEndText);
			Places.CloseButton("DayEndCloseButton", dayEnd);
			Set(dayTimer, "_dayEndWindow", dayEnd);

			var dead = Window("HungryDeadWindow", ui);
			var deadText = Text("HungryDeadText", dead.transform, 0, 100, "", 1000, 200);
			Places.CloseButton("HungryDeadCloseButton", dead);
			Set(hungry, "_hungryDeadWindow", dead, "_hungryDeadText", deadText);

			// DayTimer saves the time on the application's pause and quit through this handler.
			dayTimer.gameObject.AddComponent<ApplicationPauseHandler>();
		}

		[ScenePart("BaseCampScene")] static void BaseCamp() { Label(); }
		[ScenePart("GrasslandScene")] static void Grassland() { Label(); }
		[ScenePart("GroveScene")] static void Grove() { Label(); }
		[ScenePart("JungleScene")] static void Jungle() { Label(); }
		[ScenePart("ForestScene")] static void Forest() { Label(); }
		[ScenePart("SeaScene")] static void Sea() { Label(); }
		[ScenePart("WaterfallScene")] static void Waterfall() { Label(); }

		[ScenePart("HillScene")]
		static void Hill()
		{
			Label();
			var size = Places.Maps["HillScene"];
			var sky = Obj("HillSky").AddComponent<SpriteRenderer>();
			sky.sprite = Sprite("hill_sky", (int)(size.x * 100), (int)(size.y * 100));
			Add<HillSkyHandler>(sky.gameObject, "_skyImage", sky);
		}

		/// <summary>The hunger label: where the event button is, lifted while the button shows.</summary>
		static void Label()
		{
			var eventButton = Get<Button>("EventButton");
			var label = Image("HungryLabel", SceneCanvas, 760, -380, 240, 80, Sprite("hungry_label"));
			label.raycastTarget = false;
			label.enabled = false;
			var animator = Animator(label.gameObject, "HungryLabelAnimation", Clip("HungryLabelAnimation", 1, null, true));
			Add<HungryLabel>(label.gameObject, "_eventButtonImage", eventButton.image, "_animator", animator);
		}
	}
}
