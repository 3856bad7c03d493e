using GameSparks.Core;
using LitJson;

namespace GA
{
    /// <summary>
    /// The game's meta data, as the server sends it in reply to retrieve_meta_data.
    /// </summary>
    public static class MetaCloud
    {
        private class MetaDocument
        {
        }

        private static MetaDocument document = new MetaDocument();

        public static void Load(GSData meta)
        {
            document = JsonMapper.ToObject<MetaDocument>(meta.JSON);
        }
    }
}
