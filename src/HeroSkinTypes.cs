/// <summary>
/// Selectable hero skins, numbered by implicit enum order from Normal at 0 to Flattened at 55; the
/// marker comments show every tenth value. New skins go at the end so existing ones keep their
/// numbers, because inserting or reordering shifts every later value.
/// </summary>
public enum HeroSkinTypes
{
    Normal, // 0
    Bald,
    Boulder,
    Brother,
    Cousin,
    Dark,
    Devil,
    Hat,
    Minion,
    Naked,
    Old, // 10
    OtherCousin,
    Plumber,
    Queen,
    Ninja,
    Young,
    Boneless,
    Kopu,
    Lapiz,
    Santa,
    Fat, // 20
    Hypoxia,
    Pirate,
    Cook,
    Chicken,
    Nicocore,
    Alien,
    SuperDark,
    Pazos,
    Hobo,
    Zombie, // 30
    Injured,
    Burnt,
    Ash,
    Mafia,
    Impaled,
    Aquaman,
    Spiked,
    Eyeless,
    Kiwi,
    Conjoined, // 40
    Lonkette,
    Anvil,
    Mimic,
    Super,
    Beauty,
    Kitten,
    Growls,
    Soldaire,
    Godlizard,
    MakiseSora, // 50
    Rubiuh,
    Placeholder,
    Penitent,
    Egg,
    Flattened // 55
}
