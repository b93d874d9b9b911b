/*
 * Used by VungleManager when the config is disabled: it keeps the VungleSystem defaults, so no
 * ad is ever available or shown.
 */
public class DummyVungle : VungleSystem
{
}
