/// <summary>
/// The spots a particle effect can be shown at; each Locator shows its effect for one of them.
/// </summary>
public enum Location
{
	HeadShotCoins,
	ThrowableCoins,
	BulletImpact,
	CrowdBack,
	CrowdGun,
	CrowdKnife,
	DaldetraGun,
	DaldetraHand,
	DaldetraHandFinger,
	DaldetraLLeg,
	DaldetraLLegToe,
	DaldetraRLeg,
	DaldetraRLegToe,
	DaldetraLeg1,
	DaldetraLeg2,
	DaldetraLeg21
}
