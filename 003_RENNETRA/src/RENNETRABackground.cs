// PLACEHOLDER: to be written (see issue). Members throw until then.
public class RENNETRABackground : SingletonMono<RENNETRABackground> { public UnityEngine.Transform background; }
