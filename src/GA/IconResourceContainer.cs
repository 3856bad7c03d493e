/*
 * Looks an icon up by name across its held icon resources.
 */
using System.Collections.Generic;
using GA.Modules.Assets.Icon;

namespace GA
{
    /// <summary>
    /// Finds icons by name in the icon resources it holds.
    /// </summary>
    public class IconResourceContainer : MonoSingleton<IconResourceContainer>
    {
        public List<IconResource> resources = new List<IconResource>();

        public IconResource.Item GetItem(string iconName, IconResource.Item fallback = null)
        {
            // Searches in list order, so the earliest resource with that name wins; with no match
            // or no resources, the fallback, null by default, is returned.
            foreach (IconResource resource in resources)
            {
                IconResource.Item item = resource.items.Find(i => i.name == iconName);
                if (item != null)
                {
                    return item;
                }
            }
            return fallback;
        }
    }
}
