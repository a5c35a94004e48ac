/*
 * Three widget sizes, with Small as the zero default value.
 */
namespace RokuRemote
{
    enum WidgetSize
    {
        Small,
        Normal,
        Large
    }
}
