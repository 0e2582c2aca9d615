/// <summary>
/// Groups achievement identifiers as compile-time string constants, letting code name an
/// achievement by field rather than by its raw text. Each value is the text ACHIEVEMENT_ID_
/// followed by the same number that its field name ends with. The fields are declared out of
/// numeric order, so look one up by name rather than by position. Because they are const, each
/// value is copied into calling code when that code is compiled, so a changed value reaches other
/// assemblies only after they are rebuilt. Adding an achievement means adding one more field in the
/// same pattern.
/// </summary>
public static class GPGSidsPre
{
    public const string achievement_99 = "ACHIEVEMENT_ID_99";
    public const string achievement_90 = "ACHIEVEMENT_ID_90";
    public const string achievement_71 = "ACHIEVEMENT_ID_71";
    public const string achievement_81 = "ACHIEVEMENT_ID_81";
    public const string achievement_23 = "ACHIEVEMENT_ID_23";
    public const string achievement_33 = "ACHIEVEMENT_ID_33";
    public const string achievement_91 = "ACHIEVEMENT_ID_91";
    public const string achievement_13 = "ACHIEVEMENT_ID_13";
    public const string achievement_63 = "ACHIEVEMENT_ID_63";
    public const string achievement_73 = "ACHIEVEMENT_ID_73";
    public const string achievement_43 = "ACHIEVEMENT_ID_43";
    public const string achievement_53 = "ACHIEVEMENT_ID_53";
    public const string achievement_83 = "ACHIEVEMENT_ID_83";
    public const string achievement_93 = "ACHIEVEMENT_ID_93";
    public const string achievement_29 = "ACHIEVEMENT_ID_29";
    public const string achievement_39 = "ACHIEVEMENT_ID_39";
    public const string achievement_19 = "ACHIEVEMENT_ID_19";
    public const string achievement_69 = "ACHIEVEMENT_ID_69";
    public const string achievement_79 = "ACHIEVEMENT_ID_79";
    public const string achievement_49 = "ACHIEVEMENT_ID_49";
    public const string achievement_59 = "ACHIEVEMENT_ID_59";
    public const string achievement_2 = "ACHIEVEMENT_ID_2";
    public const string achievement_3 = "ACHIEVEMENT_ID_3";
    public const string achievement_21 = "ACHIEVEMENT_ID_21";
    public const string achievement_1 = "ACHIEVEMENT_ID_1";
    public const string achievement_6 = "ACHIEVEMENT_ID_6";
    public const string achievement_11 = "ACHIEVEMENT_ID_11";
    public const string achievement_4 = "ACHIEVEMENT_ID_4";
    public const string achievement_5 = "ACHIEVEMENT_ID_5";
    public const string achievement_25 = "ACHIEVEMENT_ID_25";
    public const string achievement_35 = "ACHIEVEMENT_ID_35";
    public const string achievement_8 = "ACHIEVEMENT_ID_8";
    public const string achievement_15 = "ACHIEVEMENT_ID_15";
    public const string achievement_65 = "ACHIEVEMENT_ID_65";
    public const string achievement_75 = "ACHIEVEMENT_ID_75";
    public const string achievement_45 = "ACHIEVEMENT_ID_45";
    public const string achievement_55 = "ACHIEVEMENT_ID_55";
    public const string achievement_85 = "ACHIEVEMENT_ID_85";
    public const string achievement_95 = "ACHIEVEMENT_ID_95";
    public const string achievement_96 = "ACHIEVEMENT_ID_96";
    public const string achievement_7 = "ACHIEVEMENT_ID_7";
    public const string achievement_27 = "ACHIEVEMENT_ID_27";
    public const string achievement_37 = "ACHIEVEMENT_ID_37";
    public const string achievement_17 = "ACHIEVEMENT_ID_17";
    public const string achievement_67 = "ACHIEVEMENT_ID_67";
    public const string achievement_77 = "ACHIEVEMENT_ID_77";
    public const string achievement_47 = "ACHIEVEMENT_ID_47";
    public const string achievement_57 = "ACHIEVEMENT_ID_57";
    public const string achievement_87 = "ACHIEVEMENT_ID_87";
    public const string achievement_97 = "ACHIEVEMENT_ID_97";
    public const string achievement_24 = "ACHIEVEMENT_ID_24";
    public const string achievement_9 = "ACHIEVEMENT_ID_9";
    public const string achievement_89 = "ACHIEVEMENT_ID_89";
    public const string achievement_80 = "ACHIEVEMENT_ID_80";
    public const string achievement_61 = "ACHIEVEMENT_ID_61";
    public const string achievement_41 = "ACHIEVEMENT_ID_41";
    public const string achievement_26 = "ACHIEVEMENT_ID_26";
    public const string achievement_101 = "ACHIEVEMENT_ID_101";
    public const string achievement_100 = "ACHIEVEMENT_ID_100";
    public const string achievement_22 = "ACHIEVEMENT_ID_22";
    public const string achievement_32 = "ACHIEVEMENT_ID_32";
    public const string achievement_12 = "ACHIEVEMENT_ID_12";
    public const string achievement_62 = "ACHIEVEMENT_ID_62";
    public const string achievement_72 = "ACHIEVEMENT_ID_72";
    public const string achievement_42 = "ACHIEVEMENT_ID_42";
    public const string achievement_36 = "ACHIEVEMENT_ID_36";
    public const string achievement_28 = "ACHIEVEMENT_ID_28";
    public const string achievement_16 = "ACHIEVEMENT_ID_16";
    public const string achievement_66 = "ACHIEVEMENT_ID_66";
    public const string achievement_76 = "ACHIEVEMENT_ID_76";
    public const string achievement_46 = "ACHIEVEMENT_ID_46";
    public const string achievement_56 = "ACHIEVEMENT_ID_56";
    public const string achievement_38 = "ACHIEVEMENT_ID_38";
    public const string achievement_18 = "ACHIEVEMENT_ID_18";
    public const string achievement_68 = "ACHIEVEMENT_ID_68";
    public const string achievement_78 = "ACHIEVEMENT_ID_78";
    public const string achievement_48 = "ACHIEVEMENT_ID_48";
    public const string achievement_58 = "ACHIEVEMENT_ID_58";
    public const string achievement_88 = "ACHIEVEMENT_ID_88";
    public const string achievement_98 = "ACHIEVEMENT_ID_98";
    public const string achievement_20 = "ACHIEVEMENT_ID_20";
    public const string achievement_30 = "ACHIEVEMENT_ID_30";
    public const string achievement_10 = "ACHIEVEMENT_ID_10";
    public const string achievement_60 = "ACHIEVEMENT_ID_60";
    public const string achievement_70 = "ACHIEVEMENT_ID_70";
    public const string achievement_40 = "ACHIEVEMENT_ID_40";
    public const string achievement_50 = "ACHIEVEMENT_ID_50";
    public const string achievement_14 = "ACHIEVEMENT_ID_14";
    public const string achievement_64 = "ACHIEVEMENT_ID_64";
    public const string achievement_74 = "ACHIEVEMENT_ID_74";
    public const string achievement_44 = "ACHIEVEMENT_ID_44";
    public const string achievement_54 = "ACHIEVEMENT_ID_54";
    public const string achievement_84 = "ACHIEVEMENT_ID_84";
    public const string achievement_94 = "ACHIEVEMENT_ID_94";
    public const string achievement_52 = "ACHIEVEMENT_ID_52";
    public const string achievement_82 = "ACHIEVEMENT_ID_82";
    public const string achievement_86 = "ACHIEVEMENT_ID_86";
    public const string achievement_92 = "ACHIEVEMENT_ID_92";
    public const string achievement_34 = "ACHIEVEMENT_ID_34";
    public const string achievement_51 = "ACHIEVEMENT_ID_51";
    public const string achievement_31 = "ACHIEVEMENT_ID_31";
}
