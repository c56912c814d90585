/*
 * Tests check the line meshes of map connections, the map egg's walk along a connection, the
 * wobble of the focused menu label, FollowMouseOnLayer, the four Transition curves, Spline
 * initialization, SplineEnumerator clamping and LineMeshGenerator's vertex layout. Scene-based
 * tests start a scene and step frames through the Driver or Host; the spline, transition and line
 * mesh tests build the objects directly. MakeSpline builds control points on the parabola y = t
 * squared, so positions along the spline can be checked against known points.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Transition, Spline, SplineEnumerator, LineMeshGenerator and FollowMouseOnLayer, through the scripts that
/// call them.
/// </summary>
public class SplineAndTransitionTests : World
{
	[Fact]
	public void AnOpenMapConnectionDrawsItsLineFromLocationToLocation()
	{
		SetStatus(1, MapLocationStatusEnum.Completed);
		SetStatus(2, MapLocationStatusEnum.Unlocked);
		Driver.Start(2);
		Host.Step(3);

		Mesh l_Mesh = Driver.Find("Connection 1-2").GetComponent<MeshFilter>().sharedMesh;
		// The generator writes two vertices per line point and two triangles, six indices, per
		// segment between points.
		int l_Points = l_Mesh.vertices.Length / 2;
		Assert.True(l_Points > 2);
		Assert.Equal((l_Points - 1) * 6, l_Mesh.triangles.Length);
		Vector3 l_Start = 0.5f * (l_Mesh.vertices[0] + l_Mesh.vertices[1]);
		Vector3 l_End = 0.5f * (l_Mesh.vertices[l_Points * 2 - 2] + l_Mesh.vertices[l_Points * 2 - 1]);
		Assert.True(Vector3.Distance(l_Start, new Vector3(0, 0, 0)) < 1e-3f);
		Assert.True(Vector3.Distance(l_End, new Vector3(4, 0, 0)) < 1e-3f);
		// The two vertices of a pair lie 0.2 apart, the line's width.
		Assert.Equal(0.2f, Vector3.Distance(l_Mesh.vertices[0], l_Mesh.vertices[1]), 3);
		// Level 2 is only unlocked, so connection 2-3 has no mesh yet.
		Assert.Null(Driver.Find("Connection 2-3").GetComponent<MeshFilter>().sharedMesh);
		AssertNoErrors();
	}

	[Fact]
	public void TheMapEggWalksTheConnectionToTheNextLocation()
	{
		SetStatus(1, MapLocationStatusEnum.Completed);
		SetStatus(2, MapLocationStatusEnum.Unlocked);
		Driver l_Driver = Driver.Start(2);
		Run(l_Driver, "wait:30");
		MapEgg l_Egg = (MapEgg)Object.FindObjectOfType(typeof(MapEgg));
		Assert.Equal(new Vector3(0, 0.5f, 0), l_Egg.transform.position);

		Run(l_Driver, "right", "wait:10");
		Assert.True(l_Egg.IsMoving);
		float l_X = l_Egg.transform.position.x;
		Assert.True(l_X > 0.0f && l_X < 4.0f);
		Run(l_Driver, "wait:300");

		Assert.False(l_Egg.IsMoving);
		Assert.True(Vector3.Distance(new Vector3(4, 0.5f, 0), l_Egg.transform.position) < 1e-3f);
		Assert.Equal(2, l_Egg.CurrentChuckLocation.levelNumber);
		AssertNoErrors();
	}

	[Fact]
	public void TheFocusedMenuLabelWobblesBetweenTheMaximumAngles()
	{
		Driver l_Driver = Driver.Start(0);
		MenuManager l_MenuManager = (MenuManager)Object.FindObjectOfType(typeof(MenuManager));
		float l_Min = 0.0f;
		float l_Max = 0.0f;
		// Min and max start at zero and track the label's angle over 120 frames; the swing reaches
		// both -maxAngle and +maxAngle.
		for (int i = 0; i < 120; ++i)
		{
			Host.Step();
			l_Min = Mathf.Min(l_Min, l_MenuManager.Angle);
			l_Max = Mathf.Max(l_Max, l_MenuManager.Angle);
		}
		Assert.Equal(-l_MenuManager.maxAngle, l_Min, 3);
		Assert.Equal(l_MenuManager.maxAngle, l_Max, 3);
	}

	[Fact]
	public void FollowMouseOnLayerFollowsTheMouseOntoACollider()
	{
		GameObject l_Camera = new GameObject("Camera");
		l_Camera.transform.position = new Vector3(0, 0, -10);
		Camera l_UsedCamera = l_Camera.AddComponent<Camera>();
		GameObject l_Ground = new GameObject("Ground");
		l_Ground.layer = 9;
		l_Ground.transform.localScale = new Vector3(20, 20, 1);
		l_Ground.AddComponent<BoxCollider>();
		GameObject l_Follower = new GameObject("Follower");
		l_Follower.SetActive(false);
		FollowMouseOnLayer l_Follow = l_Follower.AddComponent<FollowMouseOnLayer>();
		l_Follow.usedCamera = l_UsedCamera;
		l_Follow.layers = 1 << 9;
		l_Follow.positionOffset = new Vector3(0, 0, -1);
		l_Follower.SetActive(true);

		Host.SetMousePosition(new Vector3(Screen.width / 2, Screen.height / 2, 0));
		Host.Step();
		// The camera at z = -10 looks along +z; a ray through the screen centre hits the box's
		// front face at z = -0.5, and the offset of -1 puts the follower at z = -1.5.
		Assert.True(Vector3.Distance(new Vector3(0, 0, -1.5f), l_Follower.transform.position) < 1e-3f);

		// With the ground moved off the masked layer 9 the ray hits nothing, so the follower keeps
		// its last position.
		l_Ground.layer = 10;
		Host.SetMousePosition(new Vector3(0, 0, 0));
		Host.Step();
		Assert.True(Vector3.Distance(new Vector3(0, 0, -1.5f), l_Follower.transform.position) < 1e-3f);
	}

	[Theory]
	[InlineData(TransitionEnum.LinearInOut)]
	[InlineData(TransitionEnum.SmoothInOut)]
	[InlineData(TransitionEnum.SmoothInLinearOut)]
	[InlineData(TransitionEnum.LinearInSmoothOut)]
	public void EveryTransitionRisesFromFromToToAndClampsItsValue(TransitionEnum a_Transition)
	{
		TransitionDelegate l_Transition = Transition.GetTransitionDelegate(a_Transition);
		// Inputs below 0 give from and above 1 give to; across 20 equal steps the value never
		// decreases.
		Assert.Equal(2.0f, l_Transition(2.0f, 6.0f, -0.2f));
		Assert.Equal(2.0f, l_Transition(2.0f, 6.0f, 0.0f));
		Assert.Equal(6.0f, l_Transition(2.0f, 6.0f, 1.0f), 5);
		Assert.Equal(6.0f, l_Transition(2.0f, 6.0f, 1.3f), 5);
		float l_Previous = 2.0f;
		for (int i = 1; i <= 20; ++i)
		{
			float l_Value = l_Transition(2.0f, 6.0f, i / 20.0f);
			Assert.True(l_Value >= l_Previous);
			l_Previous = l_Value;
		}
	}

	[Fact]
	public void TheEasedTransitionsAreFlatWhereTheyAreSmooth()
	{
		float l_Step = 0.001f;
		// 0.01f * l_Step * 100 equals l_Step, the linear value, so each check compares the curve
		// with a straight line near one end: a smooth end stays below it, a linear end matches it
		// to four digits.
		Assert.True(Transition.GetTransitionDelegate(TransitionEnum.SmoothInOut)(0, 1, l_Step) < 0.01f * l_Step * 100);
		Assert.True(1 - Transition.GetTransitionDelegate(TransitionEnum.SmoothInOut)(0, 1, 1 - l_Step) < 0.01f * l_Step * 100);
		Assert.True(Transition.GetTransitionDelegate(TransitionEnum.SmoothInLinearOut)(0, 1, l_Step) < 0.01f * l_Step * 100);
		Assert.Equal(l_Step, 1 - Transition.GetTransitionDelegate(TransitionEnum.SmoothInLinearOut)(0, 1, 1 - l_Step), 4);
		Assert.Equal(l_Step, Transition.GetTransitionDelegate(TransitionEnum.LinearInSmoothOut)(0, 1, l_Step), 4);
		Assert.Equal(0.25f, Transition.GetTransitionDelegate(TransitionEnum.LinearInOut)(0, 1, 0.25f), 5);
	}

	private static Spline<SplineControlPoint> MakeSpline(params float[] a_Ts)
	{
		Spline<SplineControlPoint> l_Spline = new Spline<SplineControlPoint>();
		foreach (float l_T in a_Ts)
		{
			SplineControlPoint l_Point = new SplineControlPoint();
			l_Point.T = l_T;
			// Points lie on the parabola y = t squared, which makes the spline's length longer
			// than the chord between its ends.
			l_Point.Position = new Vector3(l_T, l_T * l_T, 0);
			l_Spline.ControlPoints.Add(l_Point);
		}
		l_Spline.Initialize();
		return l_Spline;
	}

	[Fact]
	public void InitializeOrdersTheControlPointsByTAndSetsTheirDivisionFactors()
	{
		// Points are added out of order; Initialize sorts them by T.
		Spline<SplineControlPoint> l_Spline = MakeSpline(4.0f, 0.0f, 1.0f);
		Assert.Equal(new float[] { 0.0f, 1.0f, 4.0f }, l_Spline.ControlPoints.ConvertAll(l_Point => l_Point.T).ToArray());
		// The division factor is 1 over the T gap to the next point: 1 / (1 - 0) = 1 for the
		// first, 1 / (4 - 1) = 1/3 for the second.
		Assert.Equal(1.0f, l_Spline.ControlPoints[0].TDivisionFactor);
		Assert.Equal(1.0f / 3.0f, l_Spline.ControlPoints[1].TDivisionFactor, 5);
		Assert.Equal(0.0f, l_Spline.FirstControlPoint.T);
		Assert.Equal(4.0f, l_Spline.LastControlPoint.T);

		SplineEnumerator<SplineControlPoint> l_Enumerator = new SplineEnumerator<SplineControlPoint>(l_Spline);
		foreach (SplineControlPoint l_Point in l_Spline.ControlPoints)
		{
			// Moving to each control point's T lands on that point's position, so the spline
			// passes through its control points.
			l_Enumerator.MoveTo(l_Point.T);
			Assert.True(Vector3.Distance(l_Point.Position, l_Enumerator.CurrentPosition) < 1e-4f);
		}
		Assert.True(l_Spline.SplineLength(3) > Vector3.Distance(l_Spline.FirstControlPoint.Position, l_Spline.LastControlPoint.Position));
	}

	[Fact]
	public void TheEnumeratorStopsAtBothEnds()
	{
		SplineEnumerator<SplineControlPoint> l_Enumerator = new SplineEnumerator<SplineControlPoint>(MakeSpline(1.0f, 2.0f, 3.0f));
		l_Enumerator.MoveToStart();
		Assert.True(l_Enumerator.IsAtStart());
		l_Enumerator.MoveForward(0.5f);
		Assert.False(l_Enumerator.IsAtStart() || l_Enumerator.IsAtEnd());
		// Moving past either end clamps to the first or last T, 1 and 3 here, and MoveTo with a T
		// below the start clamps too.
		l_Enumerator.MoveForward(10.0f);
		Assert.Equal(3.0f, l_Enumerator.CurrentT);
		Assert.True(l_Enumerator.IsAtEnd());
		l_Enumerator.MoveBackward(10.0f);
		Assert.Equal(1.0f, l_Enumerator.CurrentT);
		l_Enumerator.MoveTo(-5.0f);
		Assert.True(l_Enumerator.IsAtStart());
		l_Enumerator.MoveToEnd();
		Assert.True(l_Enumerator.CurrentTangent.x > 0.0f);
	}

	[Fact]
	public void TheLineMeshIsEmptyForFewerThanTwoPoints()
	{
		LineMeshGenerator l_Generator = new GameObject("Line").AddComponent<LineMeshGenerator>();
		// One point gives an empty mesh; two points from the origin along +z with width 1 give,
		// for each point, a right vertex then a left vertex half the width aside, with the normal
		// passed in.
		l_Generator.RecalculateMesh(new List<Vector3> { Vector3.zero }, 1.0f, Vector3.up);
		Assert.Empty(l_Generator.GeneratedMesh.vertices);
		l_Generator.RecalculateMesh(new List<Vector3> { Vector3.zero, Vector3.forward }, 1.0f, Vector3.up);
		Assert.Equal(new Vector3(0.5f, 0, 0), l_Generator.GeneratedMesh.vertices[0]);
		Assert.Equal(new Vector3(-0.5f, 0, 1), l_Generator.GeneratedMesh.vertices[3]);
		Assert.Equal(Vector3.up, l_Generator.GeneratedMesh.normals[2]);
	}
}
