public class iOSFAA : GARMETIXSystem
{}
