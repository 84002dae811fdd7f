/*
 * Computes the z rotation that makes a 2D object's chosen "head" axis point from one position
 * toward another, and applies it as a local Euler angle.
 */
using UnityEngine;
using DG.Tweening;
namespace GameFrame {
	public class Rotation2D:MonoBehaviour {
		public static float CalculateAngle(Vector2 vector2Zero,Vector2 rawPos, Vector2 tarPos)
		{
			//弧度转角度
			float angle = Mathf.Atan2(tarPos.y - rawPos.y, tarPos.x - rawPos.x)*Mathf.Rad2Deg;
			// Atan2 measures from the +x axis. This offset makes the given head axis face the
			// target; for head up with the target straight to the right, 0 becomes -90.
			if (vector2Zero == Vector2.up) {
				angle -= 90;
			} else if (vector2Zero == Vector2.left) {
				angle -= 180;
			} else if (vector2Zero == Vector2.down) {
				angle += 90;
			}
			// Wraps the result into the range -180 to 180, e.g. head down with the target directly
			// left gives 180 + 90 = 270, which becomes -90.
			angle = angle > 180 ? angle - 360 : angle;
			angle = angle < -180 ? 360 + angle : angle;
			return angle;
		}

		public static void LookAt(Transform rotateTar, Transform lookTar,Vector2 head)
		{
			LookAt (rotateTar, lookTar.position, head);
		}

		public static void LookAt(Transform rotateTar,Vector3 position,Vector2 head)
		{
			float angle = CalculateAngle(head,rotateTar.position, position);
			rotateTar.localEulerAngles= new Vector3(0f, 0f, angle);
		}
	}
}
