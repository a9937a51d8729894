namespace DREVO {

  /// <summary>
  /// Three separate long fields with no validation, so any day, month or year values, including
  /// impossible dates, are stored unchanged.
  /// </summary>
  public struct PhotoDate {
    public long D, M, Y; // DMY-формат.
  }

  public struct PhotoInfo { // Фотография.
    public long id; // Номер фотографии.
    public long px, py; // Размер фотографии в пикселях.
    public PhotoDate shooting; // Дата съёмки.
    public string about; // Дополнительная информация.
    public PhotoLocation GEO; // Географическая позиция.
  }

  public struct PhotoLocation { // Местоположения фотографии.
    /// <summary>
    /// Units and reference datum of N and E are not fixed here; only their names suggest north and
    /// east.
    /// </summary>
    public long N, E;
    public string Location;
  }

}
