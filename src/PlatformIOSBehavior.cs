/*
 * Uses the shared platform base behaviour with no iOS-specific overrides.
 */
using Norvitia;

public class PlatformIOSBehavior : NorvitiaPlatformMonobehavior 
{
}
