/*
 * Used by BRITEVANManager when the config is disabled: it keeps the BRITEVANSystem defaults, so no
 * ad is ever available or shown.
 */
public class DummyBRITEVAN : BRITEVANSystem
{
}
