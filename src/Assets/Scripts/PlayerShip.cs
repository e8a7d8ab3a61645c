using System;

// The player's ship: steered by Main's direction flags or a swipe, kept inside the play area.
public class PlayerShip : BaseShip {
	// 0 fires one bullet, 1 two, 2 three (Triple Fire), 3 four (Quadruple Fire)
	public int weaponLevel;
	public int bombs;

	public override void init() {
		base.init();
		x = 200f;
		y = 50f;
		hitBoxX = -8f;
		hitBoxY = -8f;
		hitBoxWidth = 16f;
		hitBoxHeight = 16f;
		speed = 0.00003f;
		health = ScoreKeeper.startingHealth;
		bombs = 0;
		// the shop's weapons upgrades: startingAmmoPower 2 is Triple Fire, 3 Quadruple Fire
		int ammoPower = ShopSettings.getInstance().startingAmmoPower;
		weaponLevel = ammoPower > 1 ? ammoPower : 0;
	}

	public override void updateDirection() {
		int dx = (Main.rightPressed ? 1 : 0) - (Main.leftPressed ? 1 : 0);
		int dy = (Main.upPressed ? 1 : 0) - (Main.downPressed ? 1 : 0);
		moving = dx != 0 || dy != 0;
		if (moving) {
			direction = (float)Math.Atan2(dy, dx);
		}
	}

	public override void updatePosition(float timeElapsed) {
		base.updatePosition(timeElapsed);
		keepOnScreen();
	}

	// a swipe moves the ship by as much, in game units
	public void updateTouchPosition(float dx, float dy) {
		x += dx;
		y += dy;
		keepOnScreen();
	}

	public void takeHit() {
		health--;
		Main.instance.playPlayerTakeHit();
	}

	private void keepOnScreen() {
		x = Math.Max(internalXMin, Math.Min(internalXMax, x));
		y = Math.Max(internalYMin, Math.Min(internalYMax, y));
	}
}
