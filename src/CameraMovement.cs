/*
 * Holds one camera move: the target Pose, its duration and DOTween ease, and an optional callback,
 * which the shorter constructor leaves null.
 */
using System;

using UnityEngine;
using DG.Tweening;

public class CameraMovement
{
		public Pose pose;
		public float time;
		public Ease ease;
		public Action onComplete;

		public CameraMovement (Pose pose, float time, Ease ease)
		{
				this.pose = pose;
				this.time = time;
				this.ease = ease;
		}

		public CameraMovement (Pose pose, float time, Ease ease, Action onComplete) : this (pose, time, ease)
		{
				this.onComplete = onComplete;
		}
}
