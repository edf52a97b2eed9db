/*
 * xUnit tests that build small levels through the Play helpers and Level1, drive enemy, spawner
 * and hazard behaviours by running simulated time with Host.Run, Host.Frame and until, and judge
 * the outcome by velocities, positions, animations, the hearts count and whether objects still
 * exist. The helpers here assemble the cast: enemy builds walkers with a rigidbody, flyer builds
 * rigidbody-less objects under a parent, and batPatrol and roosterPatrol give flyers their patrol
 * ends. Checks such as spider == null go through the stub's Object equality, so they also hold
 * once the enemy has been destroyed.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : Play {

	/// <summary>
	/// The controller is added last, so the collider, rigidbody, renderer and animation components
	/// already exist when it is created.
	/// </summary>
	static T enemy<T>(string name, float x, float y = 0f) where T : MonoBehaviour {
		GameObject o = Level1.make(name, x, y);
		Level1.body<BoxCollider>(o, 12);
		o.AddComponent<Rigidbody>();
		o.AddComponent<SpriteRenderer>();
		o.AddComponent<Animation>();
		o.AddComponent<Animator>();
		return o.AddComponent<T>();
	}

	static float peak(Transform target, float seconds) {
		float top = target.position.y;
		// The predicate raises top to every height it sees and is not meant to pass, so until runs
		// for the whole window and top ends as the highest y sampled; samples of 0.1, 0.35 and 0.2
		// give 0.35.
		until(() => (top = System.Math.Max(top, target.position.y)) > 1000f, seconds);
		return top;
	}

	[Fact]
	public void J19_chickenPatrolsTurnsAtItsLimitsAndKeepsHopping() {
		level();
		ChickenController hen = enemy<ChickenController>("Hen", 30f);
		hen.speed = 2f;
		hen.leftLimitX = 28f;
		hen.rightLimitX = 32f;
		hen.canJump = true;
		hen.jumpVelocity = 3f;
		// The hen starts at 30 between limits 28 and 32, so after half a second it is moving left
		// at its speed of 2. It then hops, turns right near the left limit and keeps hopping.
		Host.Run(0.5f);
		// With precision 1 both values are rounded to one decimal before comparing, so a velocity
		// close to -2 passes.
		Assert.Equal(-2f, hen.rigidbody.velocity.x, 1);
		Assert.True(peak(hen.transform, 1.2f) > 0.3f);
		Assert.True(until(() => hen.rigidbody.velocity.x > 1f, 1f));
		Assert.True(peak(hen.transform, 1.5f) > 0.3f);
	}

	[Fact]
	public void J19_chickenHurtsOnTheSideIsWoundedByAStompAndDiesOnTheNextTouch() {
		GameObject player = level();
		player.transform.position = new Vector3(20f, 0f, 0f);
		GameObject chicken = GameObject.Find("Chicken");
		// A side touch from the player at x 20 costs one heart, and the stomp after it costs none.
		Assert.True(until(() => hearts() == 5, 3f));
		Assert.True(stomp(player, chicken));
		Assert.Equal(5, hearts());
		Assert.True(until(() => chicken.animation.IsPlaying("attack/death"), 8f));
		// After the death animation starts and a further 1.1 s pass, the chicken's collider has
		// become a trigger and the hearts are still at 5.
		Host.Run(1.1f);
		Assert.True(chicken.collider.isTrigger);
		Assert.Equal(5, hearts());
	}

	[Fact]
	public void J19_spiderTurnsAtAWallAngersTheFaceWhenStompedAndIsRemovedOnTheNextTouch() {
		GameObject player = level();
		SpiderController spider = enemy<SpiderController>("Spider", 30f);
		spider.speed = 0.5f;
		spider.direction = Direction.DIRECTION_RIGHT;
		solid("Wall", 31.5f, 0f, 1f, 11);
		// The wall is just right of the spider, which walks right at 0.5, so a negative x velocity
		// within 3 s shows that it turned.
		Assert.True(until(() => spider.rigidbody.velocity.x < 0f, 3f));
		Host.Run(1f);
		Assert.True(stomp(player, spider.gameObject));
		// The stomp creates an object named Angry, the spider is then destroyed, and the hearts
		// stay at 6.
		Assert.NotNull(GameObject.Find("Angry"));
		Assert.True(until(() => spider == null, 3f));
		Assert.Equal(6, hearts());
	}

	[Fact]
	public void J19_stompedL3EnemyGoesBackToItsStartAndASpikeCannotBeStomped() {
		GameObject player = level();
		L3EnemyController walker = enemy<L3EnemyController>("Walker", 30f);
		walker.speed = 1f;
		Host.Run(1f);
		// After a second at speed 1 from x 30 the walker is past 29.5 to the left. Precision 0 on
		// the next check means the stomp must put it back near 30.
		Assert.True(walker.transform.position.x < 29.5f);
		Assert.True(stomp(player, walker.gameObject));
		Assert.Equal(30f, walker.transform.position.x, 0);
		SpikeController spike = enemy<SpikeController>("Spike", 10f);
		spike.speed = 1f;
		spike.direction = Direction.DIRECTION_RIGHT;
		// The 2-wide Water trigger sits over the spike's start. The player is dropped onto the
		// spike from 1.6 above with no speed and must lose exactly one heart instead of stomping
		// it, and the spike is removed within 3 s.
		trigger("Water", 10f, 0f).GetComponent<BoxCollider>().size = new Vector3(2f, 1f, 1f);
		Host.Frame();
		int before = hearts();
		player.transform.position = new Vector3(10f, 1.6f, 0f);
		player.rigidbody.velocity = Vector3.zero;
		Assert.True(until(() => hearts() == before - 1, 1f));
		Assert.True(until(() => spike == null, 3f));
	}

	[Fact]
	public void J20_bossIsStompedOnlyWhileWaitingShrinksTheBarAndFallsOnTheThird() {
		GameObject player = level();
		GameObject gate = Level1.make("Gate_Barrel_1", 40f, 5f);
		L6RoboController boss = enemy<L6RoboController>("Boss", 30f);
		boss.speed = 1f;
		boss.leftLimitX = 27f;
		boss.rightLimitX = 33f;
		Host.Run(0.2f);
		// This first stomp lands while the boss is still moving, so the player is hurt down to 5
		// and the enemy bar stays full.
		stomp(player, boss.gameObject);
		Assert.Equal(5, hearts());
		Transform bar = GameObject.Find("HUD_EnemyBar").transform;
		Assert.Equal(1f, bar.localScale.x);
		player.transform.position = new Vector3(15f, 0f, 0f);
		Assert.True(until(() => boss.rigidbody.velocity.x == 0f, 5f));
		// Each stomp while the boss stands still takes a third off the bar: 1 to 2/3, then 1/3,
		// then 0. The bar's left edge stays at 4.5 throughout, so it shrinks toward that edge.
		foreach(float left in new float[] { 2f / 3f, 1f / 3f, 0f }) {
			// This wait's result is not checked; a boss that never stops fails the stomp assertion
			// that follows.
			until(() => boss.rigidbody.velocity.x == 0f);
			Assert.True(stomp(player, boss.gameObject));
			Assert.Equal(left, bar.localScale.x, 3);
			Assert.Equal(4.5f, bar.renderer.bounds.min.x, 3);
		}
		// One frame after the third stomp the boss is destroyed and the Gate_Barrel_1 object made
		// at the start is deactivated.
		Host.Frame();
		Assert.True(boss == null);
		Assert.False(gate.activeSelf);
	}

	[Fact]
	public void J20_smallRobotSlidesOffTheGearWalksTurnsAtABarrelAndIsStomped() {
		GameObject player = level();
		solid("L2_Gear", 30f, 1.5f, 2f, 9);
		solid("Barrel", 26f, 0f, 1f, 9);
		L6L2RoboController robot = enemy<L6L2RoboController>("Robot", 30f, 3f);
		robot.speed = 1f;
		// The robot starts on the gear at height 3. An x velocity of 2 after half a second, twice
		// its speed, is read as sliding off the gear; it then walks left at -1 and turns right at
		// the barrel at x 26.
		Host.Run(0.5f);
		Assert.Equal(2f, robot.rigidbody.velocity.x, 1);
		Assert.True(until(() => robot.rigidbody.velocity.x == -1f, 2f));
		Assert.True(until(() => robot.rigidbody.velocity.x == 1f, 6f));
		Assert.True(stomp(player, robot.gameObject));
		Host.Frame();
		Assert.True(robot == null);
	}

	/// <summary>
	/// The child carries the collider and Animation but no rigidbody; batPatrol hands its parent
	/// object to the bat as batParent.
	/// </summary>
	static GameObject flyer(string name, float x) {
		GameObject parent = Level1.make(name + "Parent", x, 0f);
		GameObject o = Level1.make(name, x, 0f, parent);
		Level1.body<BoxCollider>(o, 12);
		o.AddComponent<Animation>();
		return o;
	}

	static BatController batPatrol(string name, float x, float width) {
		BatController bat = flyer(name, x).AddComponent<BatController>();
		bat.batParent = bat.transform.parent.gameObject;
		// The patrol ends are plain objects at x and at x plus width, and the bat starts heading
		// right.
		bat.leftEnd = Level1.make(name + "Left", x, 0f).transform;
		bat.rightEnd = Level1.make(name + "Right", x + width, 0f).transform;
		bat.direction = Direction.DIRECTION_RIGHT;
		return bat;
	}

	static RoosterController roosterPatrol(string name, float x) {
		RoosterController rooster = flyer(name, x).AddComponent<RoosterController>();
		rooster.leftEnd = Level1.make(name + "Left", x, 0f).transform;
		rooster.rightEnd = Level1.make(name + "Right", x + 4f, 0f).transform;
		rooster.direction = Direction.DIRECTION_RIGHT;
		return rooster;
	}

	[Fact]
	public void J21_batPatrolsChasesReturnsAndIsStomped() {
		GameObject player = level();
		BatController bat = batPatrol("Bat", 30f, 4f), other = batPatrol("Bat2", 50f, 4f);
		bat.destroyParticles = Host.Prefab(Level1.make("Particles", 0f, 0f)).transform;
		GameObject zone = trigger("BatZone", 20f, 0f);
		zone.GetComponent<BoxCollider>().size = new Vector3(4f, 10f, 1f);
		zone.AddComponent<BatChaseCollider>().batController = bat;
		// In 2.04 s the linked bat reaches about 32. With the player in the zone at x 20 it chases
		// below 30, while the unlinked bat from 50 keeps patrolling to about 53.
		Host.Run(2.04f);
		Assert.Equal(32f, bat.transform.position.x, 0);
		player.transform.position = new Vector3(20f, 0f, 0f);
		Host.Run(1f);
		Assert.True(bat.transform.position.x < 30f);
		Assert.Equal(53f, other.transform.position.x, 0);
		// With the player far away at x 5 the bat returns past 30.5. The stomp then destroys it
		// and leaves a Particles object that Find can see.
		player.transform.position = new Vector3(5f, 0f, 0f);
		Assert.True(until(() => bat.transform.position.x > 30.5f, 8f));
		Assert.True(stomp(player, bat.gameObject));
		Host.Frame();
		Assert.True(bat == null);
		Assert.NotNull(GameObject.Find("Particles"));
	}

	[Fact]
	public void J21_aSideTouchHurtsAndTurnsAPatrollingBat() {
		GameObject player = level();
		BatController bat = batPatrol("Bat", 30f, 6f);
		// The player stands at 33, inside the bat's patrol from 30 to 36. After the touch costs a
		// heart, the bat's x falling over half a second shows that it turned back.
		player.transform.position = new Vector3(33f, 0f, 0f);
		Assert.True(until(() => hearts() == 5, 3f));
		float x = bat.transform.position.x;
		Host.Run(0.5f);
		Assert.True(bat.transform.position.x < x);
	}

	[Fact]
	public void J21_roosterPatrolsChasesReturnsAndIsStomped() {
		GameObject player = level();
		RoosterController rooster = roosterPatrol("Rooster", 30f), other = roosterPatrol("Rooster2", 50f);
		GameObject zone = trigger("RoosterZone", 20f, 0f);
		zone.GetComponent<BoxCollider>().size = new Vector3(4f, 10f, 1f);
		zone.AddComponent<RoosterChaseController>().roosterController = rooster;
		// The right end is at 34. The rooster is near 32 after 2.04 s and near 33 three seconds
		// later; chasing the player at 20, it runs below 31 with the run animation playing.
		Host.Run(2.04f);
		Assert.Equal(32f, rooster.transform.position.x, 0);
		Host.Run(3f);
		Assert.Equal(33f, rooster.transform.position.x, 0);
		player.transform.position = new Vector3(20f, 0f, 0f);
		Host.Run(1f);
		Assert.True(rooster.transform.position.x < 31f);
		Assert.True(rooster.animation.IsPlaying("run"));
		player.transform.position = new Vector3(5f, 0f, 0f);
		Assert.True(until(() => rooster.transform.position.x > 30.5f, 8f));
		Assert.True(stomp(player, rooster.gameObject));
		Assert.True(rooster.animation.IsPlaying("attack/death"));
		// The dead rooster must be harmless. With the player set 0.9 to its left for a second, it
		// neither moves nor costs a heart, while the other rooster keeps moving.
		float x = rooster.transform.position.x, otherX = other.transform.position.x;
		player.transform.position = new Vector3(20f, 0f, 0f);
		Host.Run(0.5f);
		int shown = hearts();
		player.transform.position = rooster.transform.position + new Vector3(-0.9f, 0f, 0f);
		player.rigidbody.velocity = Vector3.zero;
		Host.Run(1f);
		Assert.Equal(x, rooster.transform.position.x);
		Assert.Equal(shown, hearts());
		Assert.NotEqual(otherX, other.transform.position.x);
	}

	static GameObject prefab(string name, string tag = "Untagged") {
		GameObject o = Level1.make(name, 0f, 0f);
		o.tag = tag;
		// The tag is set before Host.Prefab because GameObject.copy carries it over, so every
		// spawned copy can be counted with FindGameObjectsWithTag.
		return Host.Prefab(o);
	}

	[Fact]
	public void J22_roboSpawnerStartsNearbyKeepsToFiveAndItsSwitchStopsIt() {
		GameObject player = level();
		L6RoboSpawner spawner = Level1.make("Spawner", 40f, 5f).AddComponent<L6RoboSpawner>();
		spawner.player = player;
		spawner.robo = prefab("Robo", "L6L2Robo").transform;
		// With the player at its start the spawner makes nothing for a second. Once the player is
		// at x 15 one robo appears within 0.2 s, and a second one within 5 s.
		Host.Run(1f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("L6L2Robo"));
		player.transform.position = new Vector3(15f, 0f, 0f);
		Host.Run(0.2f);
		Assert.Single(GameObject.FindGameObjectsWithTag("L6L2Robo"));
		Host.Run(5f);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("L6L2Robo").Length);
		for(int i = 0; i < 3; i++) {
			// Three plain objects carrying the robo tag raise the count to five. The test expects
			// it to stay there, so the cap counts every object with that tag, not only spawned
			// ones.
			Level1.make("Extra", 0f, 0f).tag = "L6L2Robo";
		}
		Host.Run(5f);
		Assert.Equal(5, GameObject.FindGameObjectsWithTag("L6L2Robo").Length);
		L6L2StopRoboSpawner stopper = solid("Switch", 12f, 0f, 1f, 9).AddComponent<L6L2StopRoboSpawner>();
		stopper.gameObject.AddComponent<SpriteRenderer>();
		stopper.roboSpawner = spawner;
		stopper.greenSprite = new Sprite();
		stopper.barrel = Level1.make("Barrel", 14f, 5f);
		stopper.barrel.SetActive(false);
		Host.Frame();
		// Standing on the switch turns its sprite green and activates the barrel. After one Extra
		// is destroyed the count holds at 4 for 6 s, which shows the spawner has stopped.
		player.transform.position = new Vector3(12f, 1.6f, 0f);
		Host.Run(0.5f);
		Assert.Same(stopper.greenSprite, stopper.GetComponent<SpriteRenderer>().sprite);
		Assert.True(stopper.barrel.activeSelf);
		Object.Destroy(GameObject.Find("Extra"));
		Host.Run(6f);
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("L6L2Robo").Length);
	}

	[Fact]
	public void J22_enemySpawnerOpensItsGatesThenSpawnsAndSpikesComeEveryDelay() {
		GameObject player = level();
		L6OpenGate[] gates = new L6OpenGate[2];
		for(int i = 0; i < 2; i++) {
			gates[i] = Level1.make("Gate" + i, 20f + 2f * i, 3f).AddComponent<L6OpenGate>();
			gates[i].startPoint = gates[i].transform.position;
			gates[i].endPoint = gates[i].startPoint + new Vector3(0f, 3f, 0f);
			gates[i].timeDelay = 1f;
		}
		L6EnemySpawner spawner = Level1.make("EnemySpawner", 21f, 0f).AddComponent<L6EnemySpawner>();
		spawner.player = player;
		spawner.enemy = prefab("Spawned").transform;
		spawner.leftGate = gates[0];
		spawner.rightGate = gates[1];
		// At the player's start the gates stay shut. Once the player is at x 17 they rise from 3
		// toward 6 over their one-second delay and are between 4 and 5 after 0.5 s. The enemy
		// spawns at the spawner's x of 21 only after they are fully up.
		Host.Run(0.5f);
		Assert.Equal(3f, gates[0].transform.position.y);
		player.transform.position = new Vector3(17f, 0f, 0f);
		Host.Run(0.5f);
		Assert.InRange(gates[1].transform.position.y, 4f, 5f);
		Assert.Null(GameObject.Find("Spawned"));
		Host.Run(0.6f);
		Assert.Equal(6f, gates[0].transform.position.y);
		Assert.Equal(21f, GameObject.Find("Spawned").transform.position.x);
		// toggleEndPoint sends the first gate back down to 3 within 1.1 s.
		gates[0].toggleEndPoint();
		Host.Run(1.1f);
		Assert.Equal(3f, gates[0].transform.position.y);
		SpikeSpawner spikes = Level1.make("SpikeSpawner", 30f, 5f).AddComponent<SpikeSpawner>();
		spikes.spikeBall = prefab("SpikeBall", "Spike").transform;
		spikes.spawnDelay = 1f;
		// With a spawn delay of 1, two SpikeBall copies exist after 2.1 s.
		Host.Run(2.1f);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Spike").Length);
	}

	[Fact]
	public void J23_sawSlidesSpinsAndHurtsTrapHurtsEveryStepKillTriggerKills() {
		GameObject player = level();
		HackSawController saw = solid("Saw", 10f, 0f, 1f, 12).AddComponent<HackSawController>();
		saw.leftLimitX = 8f;
		saw.rightLimitX = 12f;
		saw.moveDelayRate = 1f;
		saw.rotationSpeed = 5f;
		// Moving from 10 between limits 8 and 12, the saw is near 11 after 0.5 s and has rotated;
		// a second later it is below 12 again.
		Host.Run(0.5f);
		Assert.Equal(11f, saw.transform.position.x, 1);
		Assert.NotEqual(1f, saw.transform.rotation.w);
		Host.Run(1f);
		Assert.True(saw.transform.position.x < 12f);
		player.transform.position = new Vector3(saw.transform.position.x - 1f, 0f, 0f);
		Assert.True(until(() => hearts() == 5, 1f));
		trigger("Trap", 30f, 0f).AddComponent<Trap>();
		player.transform.position = new Vector3(30f, 0f, 0f);
		// Standing in the trap for 0.04 s costs two hearts, from 5 to 3.
		Host.Run(0.04f);
		Assert.Equal(3, hearts());
		Transform kill = trigger("Kill", 0f, -5f).transform;
		kill.gameObject.AddComponent<KillTrigger>();
		player.transform.position = new Vector3(16f, 0f, 0f);
		// After one frame the kill trigger has followed the player to x 16, and entering it drops
		// the hearts to 0.
		Host.Frame();
		Assert.Equal(16f, kill.position.x, 1);
		player.transform.position = new Vector3(16f, -5f, 0f);
		Host.Frame();
		Assert.Equal(0, hearts());
	}

	[Fact]
	public void J23_particlesHurtOnceASecondSpikesSaddenAndAShadeHidesThePlayer() {
		GameObject player = level();
		GameObject steam = Level1.make("Steam", 30f, 0f);
		steam.AddComponent<ParticleCollider>();
		Host.Run(0.5f);
		// The first particle hit, half a second in, costs nothing. Two hits 0.6 s later cost only
		// one heart between them, so particles hurt at most once a second.
		steam.SendMessage("OnParticleCollision", player);
		Assert.Equal(6, hearts());
		Host.Run(0.6f);
		steam.SendMessage("OnParticleCollision", player);
		steam.SendMessage("OnParticleCollision", player);
		Assert.Equal(5, hearts());
		solid("Thorns", 5f, 0f, 1f, 11).AddComponent<ReducePlayerHealth>().reduceValue = 2;
		trigger("Shade", 10f, 0f).AddComponent<PlayerInvi>();
		// After walk(1f) the thorns have taken their reduceValue of 2, from 5 to 3, and a Sad
		// object exists. Standing in the shade trigger then disables the player's renderer.
		walk(1f);
		Assert.Equal(3, hearts());
		Assert.NotNull(GameObject.Find("Sad"));
		player.transform.position = new Vector3(10f, 0f, 0f);
		Host.Frame();
		Assert.False(player.renderer.enabled);
	}
}
