public class WP8GARMETIX : GARMETIXSystem
{
}
