public interface ColoredElement
{
    /// <summary>
    /// Colors are plain ints; the interface leaves their encoding to each implementer.
    /// </summary>
    int GetColor();

    void SetColor(int p_color);
}
