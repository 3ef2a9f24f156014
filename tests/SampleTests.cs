/*
 * Runs the samples scene, checking the moving and turning cubes at set times and that the info
 * button opens its site.
 */
using UnityEngine;
using Xunit;

public class SampleTests : Game {
	[Fact]
	public void SamplesMoveAndTurnBackAndForthAndTheInfoButtonOpensTheSite() {
		Load("samples");
		var cube = Host.Find("MovingCube").transform;
		var turning = Host.Find("RotatingCube").transform;
		Host.Run(1.1f);
		// The cube reaches x near 2 after about a second and comes back near 0 a second later.
		Assert.InRange(cube.localPosition.x, 1.9f, 2f);
		Host.Run(0.3f);
		Assert.InRange(turning.localEulerAngles.x, 85f, 95f);
		Host.Run(0.7f);
		Assert.InRange(cube.localPosition.x, 0f, 0.1f);
		Host.Click("http://itween.pixelplacement.com");
		Host.Frame();
		Assert.Contains("OpenURL: http://itween.pixelplacement.com", Log.ToString());
		Assert.Contains("label: iTween can spin", Host.Show());
	}
}
