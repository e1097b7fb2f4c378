/// <summary>
/// Another empty SingletonMono singleton that declares no members.
/// </summary>
public class RENNETRAGoogleIABPayment : SingletonMono<RENNETRAGoogleIABPayment> {
	
}
