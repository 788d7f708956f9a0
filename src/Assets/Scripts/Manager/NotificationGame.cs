using UnityEngine;

// SKELETON (compile-level only) - to be replaced by its owner.
namespace Assets.SimpleAndroidNotifications
{
	public static class NotificationGame {
		public static void ScheduleLives(int seconds) { }
		public static void ScheduleTimeLives() { }
		public static void ScheduleTime4(int seconds) { }
		public static void CancelNotificationLives() { }
		public static void CancelNotificationTornada() { }
		public static void CadouTornada() { }
	}
}
