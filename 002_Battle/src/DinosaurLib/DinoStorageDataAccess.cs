namespace DinosaurLib
{
	/// <summary>
	/// Motion frames of each creature's sprite animation: eight motions of ten frames each, in
	/// the order of Dinosaur.Motion.KIND_INDEX.
	/// </summary>
	public static class DinoStorageDataAccess
	{
		const int MOTION_COUNT = 8;
		const int MOTION_FRAMES = 10;

		public static void SetMotionDinoData(MasterDinosaur[] masters)
		{
			foreach (MasterDinosaur master in masters)
			{
				DinoMotion motion = new DinoMotion();
				motion.startFlame = new int[MOTION_COUNT];
				motion.endFlame = new int[MOTION_COUNT];
				for (int i = 0; i < MOTION_COUNT; i++)
				{
					motion.startFlame[i] = i * MOTION_FRAMES;
					motion.endFlame[i] = i * MOTION_FRAMES + MOTION_FRAMES - 1;
				}
				master.motion = motion;
			}
		}

		// Attack frames and sounds belong to the battle animation.
		public static void SetAttackNormalFrameDinoData(MasterDinosaur[] masters)
		{
		}

		public static void SetAttackSkillFrameData(MasterDinosaur[] masters)
		{
		}

		public static void SetAttackNormalSE(MasterDinosaur[] masters)
		{
		}
	}
}
