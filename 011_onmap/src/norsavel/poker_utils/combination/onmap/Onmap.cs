/*
 * Declares the Onmap interface: seven members, each returning object and taking zero, one or two
 * object arguments.
 */
namespace norsavel.poker_utils.combination.onmap;

public interface Onmap {
	object _add(
		object num
	);

	object _remove(
		object num
	);

	object _to_vec();

	object _occurrences();

	object _nums_equal(
		object other
	);

	object _sorted(
		object acc,
		object num
	);

	object _highest_num();
}
