using System;

// Something the player can pick up: it drifts down the screen and is gone once it has left the bottom.
public class PowerUp : BaseShip {
	public override void init() {
		base.init();
		hitBoxX = -10f;
		hitBoxY = -10f;
		hitBoxWidth = 20f;
		hitBoxHeight = 20f;
		speed = 0.000005f;
		direction = (float)Math.PI * 1.5f;
		moving = true;
	}

	public override void updatePosition(float timeElapsed) {
		base.updatePosition(timeElapsed);
		if (y < internalYMin - 20f) {
			health = 0;
		}
	}
}
