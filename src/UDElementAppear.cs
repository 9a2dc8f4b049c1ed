/// <summary>
/// Validation only reports when the GameObject has no Animation component.
/// </summary>
public class UDElementAppear : ValidatableMonoBehaviour {
  protected override void OnValidateComponent(Hello.Validation.ValidationResultHandler pResultHandler) {
    ValidateNotNull(animation, typeof(UnityEngine.Animation), string.Empty);
  }
}
