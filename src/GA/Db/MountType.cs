namespace GA.Db
{
    /// <summary>
    /// The mounts by id; the name is the inventory's name for the mount.
    /// </summary>
    public enum MountType
    {
        None,
        Mount1,
        Mount2,
        Mount3,
        Mount4,
        Mount5,
        Mount6,
        Mount7,
        Mount8,
        Mount9,
    }
}
