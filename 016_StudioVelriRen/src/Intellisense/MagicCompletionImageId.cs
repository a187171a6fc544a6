namespace Studio.VelriRen.Intellisense {
    /// <summary>
    /// Image ids the native auto-complete list gives its items (AUTOCOMPLETE_ITEM.ImageId);
    /// AC_FIELD to AC_TIME follow the numbering of the packaged AutoComplete1-13 icons.
    /// </summary>
    enum MagicCompletionImageId {
        AC_FIELD = 1,
        AC_VIRTUAL,
        AC_STRING,
        AC_REAL,
        AC_PARAMETER,
        AC_GLOBAL,
        AC_TABLE,
        AC_COLUMN,
        AC_BOOLEAN,
        AC_ALIAS,
        AC_ARRAY,
        AC_DATE,
        AC_TIME,
        AC_ME,
        AC_VARIABLE_LOCATION,
        AC_LITERAL,
    }
}
