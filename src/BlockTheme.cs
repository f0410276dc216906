/*
 * The block art sets. BlockThemeInfos draws the real themes from 0 up, so none lies below them.
 */
public enum BlockTheme
{
	none = -1,
	theme_001 = 0,
	theme_002,
	theme_003
}
