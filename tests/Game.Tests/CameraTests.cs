/*
 * Checks Camera2DFollow, CameraShake, CamSozeDecrease and four parallax scripts by stepping
 * EngineHost with single frames or timed runs, then comparing positions, sizes, scales and texture
 * offsets with worked values. Each test builds its own camera. The Intro helper holds the zoom
 * setup shared by the two CamSozeDecrease cases.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J16: the camera (Camera2DFollow, CameraShake, CamSozeDecrease) and the parallax layers.</summary>
public class CameraTests : SceneTest
{
	[Fact]
	public void CameraFollowsTheHeroInsideLimitsAndStopsOnDeadfall()
	{
		BuildAud();
		GGMovement gg = BuildHero();
		Camera2DFollow cam = gg.cameraScript;
		cam.xshift = 2;
		cam.yshift = 1;
		EngineHost.Frame();
		// With xshift 2 and yshift 1, one frame puts the camera at (2,1,0).
		Assert.Equal(new Vector3(2, 1, 0), cam.transform.position);

		gg.transform.position = new Vector3(10, 0, 0);
		cam.limXmax = 8;
		// With the hero at x 10 and limXmax 8, the camera x is held at 8 instead of 10+2.
		EngineHost.Frame();
		Assert.Equal(8f, cam.transform.position.x);
		// Setting cat lifts the limit, so x becomes 10 + xshift 2 = 12.
		cam.cat = true;
		EngineHost.Frame();
		Assert.Equal(12f, cam.transform.position.x);

		GameObject floor = Obj("Floor");
		floor.tag = "death_floor";
		Add<BoxCollider2D>(floor);
		// After the death_floor trigger, x still follows (11+2=13) but a drop to y -20 leaves y at
		// 1. A later rise to y 5 is followed again: 5+1=6.
		EngineHost.Trigger(gg.gameObject, floor);
		gg.transform.position = new Vector3(11, -20, 0);
		EngineHost.Frame();
		Assert.Equal(new Vector3(13, 1, 0), cam.transform.position);
		gg.transform.position = new Vector3(11, 5, 0);
		EngineHost.Frame();
		Assert.Equal(6f, cam.transform.position.y);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void DampingEasesAndLowerLimitsClamp()
	{
		Camera2DFollow cam = BuildCamera();
		cam.target = Obj("Target", 10, -10).transform;
		cam.damping = 0.1f;
		cam.limYmin = -4;
		// The first frame covers a fifth of the way to (10,-10), giving (2,-2).
		EngineHost.Frame();
		Assert.Equal(2f, cam.transform.position.x, 4);
		Assert.Equal(-2f, cam.transform.position.y, 4);
		// One more second brings x to 10, while y stops at limYmin -4 instead of reaching -10.
		EngineHost.Run(1);
		Assert.Equal(10f, cam.transform.position.x, 2);
		Assert.Equal(-4f, cam.transform.position.y);
	}

	[Fact]
	public void CamsizeEasesTheSize()
	{
		Camera2DFollow cam = BuildCamera();
		Camera camera = cam.GetComponent<Camera>();
		camera.orthographicSize = 7;
		cam.camsize = 5;
		// The size moves one unit per half second from 7 toward camsize 5: it reads 6 after 0.5 s
		// and exactly 5 after another second.
		EngineHost.Run(0.5f);
		Assert.Equal(6f, camera.orthographicSize, 3);
		EngineHost.Run(1);
		Assert.Equal(5f, camera.orthographicSize);
	}

	[Fact]
	public void ShakeDisplacesTheCameraForItsDurationThenItSettles()
	{
		Camera2DFollow cam = BuildCamera();
		cam.target = Obj("Target", 3, 0).transform;
		EngineHost.Frame();
		// For each of the next 20 frames the offset from the target (3,0) must stay within ±1 on
		// both axes, and at least one frame must move the camera.
		CameraShake.Shake(0.5f, 1, CameraShake.ShakeMode.XY);
		bool moved = false;
		for (int i = 0; i < 20; i++)
		{
			EngineHost.Frame();
			Vector3 d = cam.transform.position - new Vector3(3, 0, 0);
			Assert.InRange(d.x, -1f, 1f);
			Assert.InRange(d.y, -1f, 1f);
			moved |= d.x != 0 || d.y != 0;
		}
		Assert.True(moved);
		EngineHost.Run(0.2f);
		Assert.Equal(3f, cam.transform.position.x, 4);
		Assert.Equal(0f, cam.transform.position.y, 4);
	}

	CamSozeDecrease Intro(int stage)
	{
		Camera camera = BuildCamera().GetComponent<Camera>();
		camera.orthographicSize = 5;
		CamSozeDecrease zoom = Wire(New<CamSozeDecrease>("Zoom"));
		zoom.cam = camera;
		GameObject holder = Obj("Tutor");
		holder.SetActive(false);
		zoom.a_Flower = Add<A_Flowers_Tutor>(holder);
		zoom.a_Flower.stage = stage;
		zoom.startposcam = new Vector3(4, 2, -10);
		EngineHost.Frame();
		return zoom;
	}

	[Fact]
	public void IntroZoomEasesFrom14To7OnFirstTutorStage()
	{
		CamSozeDecrease zoom = Intro(1);
		Assert.Equal(new Vector3(4, 2, -10), zoom.transform.position);
		EngineHost.Run(0.98f);
		Assert.Equal(12f, zoom.cam.orthographicSize, 3);
		// At 0.98 s the size reads 12, and the scale x is 2.6 − 0.65/√2, about 2.14. After 2.6 s
		// more, the size is 7 and the scale is back to 1.
		Assert.Equal(2.6f - 0.65f / MathF.Sqrt(2), zoom.cam.transform.localScale.x, 3);
		EngineHost.Run(2.6f);
		Assert.Equal(7f, zoom.cam.orthographicSize);
		Assert.Equal(new Vector3(1, 1, 1), zoom.cam.transform.localScale);
	}

	[Fact]
	public void NoIntroZoomOnOtherStages()
	{
		CamSozeDecrease zoom = Intro(2);
		EngineHost.Run(0.1f);
		Assert.Equal(5f, zoom.cam.orthographicSize);
		Assert.Equal(new Vector3(1, 1, 1), zoom.cam.transform.localScale);
	}

	[Fact]
	public void ParallaxLayersFollowTheCameraAndScrollWithTime()
	{
		GameObject cam = Obj("Cam", 10, 4);
		ParalaxBacks back = New<ParalaxBacks>("Back");
		back.transform.position = new Vector3(0, 0, 3);
		back.cam = cam;
		back.parspeed = 0.5f;
		NewParallaxScript layer = New<NewParallaxScript>("Layer", Obj("Parent", 100, 0));
		layer.transform.localPosition = new Vector3(2, 0, 0);
		layer.cam = cam;
		layer.parspeed = 0.5f;
		ScrollParallax scroll = New<ScrollParallax>("Scroll");
		Renderer r1 = Add<Renderer>(scroll.gameObject);
		scroll.speedX = 0.1f;
		scroll.speedY = 0.2f;
		scrollPar par = New<scrollPar>("Par");
		Renderer r2 = Add<Renderer>(par.gameObject);
		par.speed = 0.3f;
		EngineHost.Run(1);

		// With parspeed 0.5 the back layer sits at half the camera position, (5,2), and keeps its
		// own z of 3. The child layer's local position ends at (-46,2,0), with z 0.
		Assert.Equal(new Vector3(5, 2, 3), back.transform.position);
		Assert.Equal(new Vector3(-46, 2, 0), layer.transform.localPosition);
		// After 1 s ScrollParallax shows its speeds (0.1,0.2) as texture offset, while scrollPar
		// moves only y, by 0.3.
		Assert.Equal(0.1f, EngineHost.TextureOffset(r1).x, 4);
		Assert.Equal(0.2f, EngineHost.TextureOffset(r1).y, 4);
		Assert.Equal(0f, EngineHost.TextureOffset(r2).x);
		Assert.Equal(0.3f, EngineHost.TextureOffset(r2).y, 4);
	}
}
