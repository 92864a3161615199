/// <summary>
/// Tags a particle as having no event, an attack event or a UI event.
/// </summary>
public enum ParticleEvent
{
	None = 0,
	Attack = 1,
	UI = 2
}
