/*
 * Wraps a pointer offset and reads its main direction and a length capped at 1000.
 */
using UnityEngine;

public class TouchData
{
		private const float MAX_VALUE_MAGNITUDE = 1000f;

		public Vector2 value;

		public TouchData (Vector2 value)
		{
				this.value = value;
		}

		public Direction Direction {
				get {
						Direction direction;

						// Ties go vertical, and a zero offset reads Down; (3, -4) gives Down.
						if (Mathf.Abs (value.x) > Mathf.Abs (value.y)) {
								direction = value.normalized.x > 0 ? Direction.Right : Direction.Left;
						} else {
								direction = value.normalized.y > 0 ? Direction.Up : Direction.Down;
						}

						return direction;
				}
		}

		public Vector2 ClampedValue {
				get {
						// (3000, 4000) is scaled down to (600, 800).
						return Vector2.ClampMagnitude (value, MAX_VALUE_MAGNITUDE);
				}
		}

		public float AbsoluteMagnitude {
				get {
						return Mathf.Abs (ClampedValue.magnitude);
				}
		}
}
