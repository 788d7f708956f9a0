using System;
using UnityEngine;

// Local notifications of the game, on the device's notification plugin (NotificationManager).
// Each kind keeps the id of its pending notification: scheduling it again replaces the old one.
namespace Assets.SimpleAndroidNotifications
{
	public static class NotificationGame {

		const string title = "Restaurant";
		static Color culoare = new Color(1f, 0.6f, 0f);

		static int idLives, idTimeLives, idGiftTeam, idTornada;

		//vietile sunt pline dupa secundele date (30 min pe viata)
		public static void ScheduleLives(int seconds) {
			CancelNotificationLives();
			idLives = NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(seconds), title, "Your lives are full! Come back to cook!", culoare);
		}

		//se termina vietile nelimitate
		public static void ScheduleTimeLives() {
			if (idTimeLives != 0) {
				NotificationManager.Cancel(idTimeLives);
			}
			TimeSpan ramas = VarManager.dateTimeStart.AddMinutes(VarManager.unlimitedHour) - DateTime.Now;
			if (ramas > TimeSpan.Zero) {
				idTimeLives = NotificationManager.SendWithAppIcon(ramas, title, "Your unlimited lives are over. Play now!", culoare);
			} else {
				idTimeLives = 0;
			}
		}

		//cadoul echipei e gata
		public static void ScheduleTime4(int seconds) {
			if (idGiftTeam != 0) {
				NotificationManager.Cancel(idGiftTeam);
			}
			idGiftTeam = NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(seconds), title, "Your team has a gift for you!", culoare);
		}

		public static void CancelNotificationLives() {
			if (idLives != 0) {
				NotificationManager.Cancel(idLives);
				idLives = 0;
			}
		}

		public static void CancelNotificationTornada() {
			if (idTornada != 0) {
				NotificationManager.Cancel(idTornada);
				idTornada = 0;
			}
		}

		//cadou tornada dupa Item.oreTornada ore
		public static void CadouTornada() {
			idTornada = NotificationManager.SendWithAppIcon(TimeSpan.FromHours(Item.oreTornada), title, "A tornado gift is waiting for you!", culoare);
		}
	}
}
