/*
 * Holds menu textures assigned in the Inspector, with no logic; unlike CommonAssets it has no
 * static instance, so callers need a direct reference.
 */
using UnityEngine;

public class MenuAssets : MonoBehaviour
{
	public Texture ArrowRight;
	public Texture LogoTexture;
	public Texture BackgroundTexture;
	public Texture TextBox;
	public Texture HayBigLongButtonInactive;	
	
	public Texture MainMenuBackground;
	public Texture OptionsBackgroundTexture;
	public Texture OptionsSliderBackground;
	public Texture OptionsSliderFull;
	public Texture OptionsSliderButton;
	public Texture OptionsTickedBox;
	public Texture OptionsTickedBoxEmpty;
	
	public Texture WelcomeBoard;
	public Texture FacebookIcon;
	
	public Texture[] OptionsLanguagesFlags;
	public Texture[] HelpScreen;
}
